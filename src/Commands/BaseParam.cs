using System;
using System.Text;

namespace VelveVik.Commands
{
    /// <summary>
    /// Base of every command's parameters.
    /// </summary>
    class BaseParam
    {
        #region Methods

        /// <summary>
        /// Appends one query pair: "?" before the first, "&amp;" before later ones, the value
        /// URL-escaped.
        /// </summary>
        protected StringBuilder AppendQuery(StringBuilder url, string name, string value, ref bool first)
        {
            url.Append(first ? "?" : "&");
            url.Append(name);
            url.Append("=");
            url.Append(Uri.EscapeDataString(value ?? string.Empty));
            first = false;
            return url;
        }

        #endregion
    }
}
