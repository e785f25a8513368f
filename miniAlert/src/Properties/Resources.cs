/*
 * Loads the program's icons from embedded manifest resources by name. Each property read builds a
 * new Icon from the resource stream rather than returning a cached one.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace miniAlert.Properties
{
    //图标资源：src/Resources/*.ico 作为嵌入资源 miniAlert.Resources.<名称>.ico 编入程序
    internal static class Resources
    {
        private static Icon GetIcon(string sName)
        {
            // The stream is closed once the Icon is built, and callers own the returned Icon.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("miniAlert.Resources." + sName + ".ico"))
            {
                return new Icon(stream);
            }
        }

        internal static Icon quasano
        {
            get { return GetIcon("quasano"); }
        }

        internal static Icon quasano_disabled
        {
            get { return GetIcon("quasano_disabled"); }
        }

        internal static Icon disabled
        {
            get { return GetIcon("disabled"); }
        }

        internal static Icon ico274
        {
            get { return GetIcon("ico274"); }
        }
    }
}
