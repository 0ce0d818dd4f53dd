// Plain stand-in for Xamarin.Mac's nib loading, with no drawing: the class [Register]ed under the
// nib's name is made as unarchiving would make it, its [Outlet] properties (and the File's Owner's)
// get their objects, then AwakeFromNib is sent. Where the nib's Interface Builder document
// (<name>.xib, beside the exe) is there, an outlet connected in it gets that document's object, one
// per id, with the values it holds: a cell's text, a combo box's items, a button's state, a tab
// view's items and their views, a table's columns, a view's identifier. Other outlets get new
// controls of their declared types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Foundation;

namespace AppKit
{
    public static class Nib
    {
        static Dictionary<string, Type> registered = new Dictionary<string, Type>();

        /// <summary>The class [Register]ed under name in the loaded assemblies that use this one, or null.</summary>
        internal static Type Find(string name)
        {
            if (!registered.ContainsKey(name))
            {
                string me = typeof(Nib).Assembly.GetName().Name;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    if (!asm.IsDynamic && asm.GetReferencedAssemblies().Any(a => a.Name == me))
                        foreach (var t in asm.GetTypes())
                            foreach (RegisterAttribute r in t.GetCustomAttributes(typeof(RegisterAttribute), false))
                                registered[r.Name] = t;
            }
            registered.TryGetValue(name, out Type type);
            return type;
        }

        /// <summary>One loading of a nib: its document's objects by id, and those made so far.</summary>
        class Document
        {
            public readonly Dictionary<string, XElement> Elements;
            public readonly Dictionary<string, NSObject> Made = new Dictionary<string, NSObject>();
            public readonly List<NSObject> Awake = new List<NSObject>();

            public Document(XDocument xib)
            {
                Elements = xib?.Descendants().Where(e => e.Attribute("id") != null).ToDictionary(e => (string)e.Attribute("id")) ?? new Dictionary<string, XElement>();
            }

            public XElement this[string id] => id != null && Elements.TryGetValue(id, out XElement e) ? e : null;
        }

        /// <summary>Loads the nib named name for owner: keep gets the root object before any AwakeFromNib.</summary>
        internal static T Load<T>(string name, NSObject owner, Action<T> keep) where T : NSObject
        {
            Type type = Find(name);
            if (type == null)
                return null;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".xib");
            var doc = new Document(File.Exists(path) ? XDocument.Load(path) : null);
            // The root is the top-level object of the registered class; the File's Owner has id -2.
            XElement rootElement = doc.Elements.Values.FirstOrDefault(e => e.Parent?.Name == "objects" && (string)e.Attribute("customClass") == name);
            var root = (T)Create(type, doc, rootElement);
            FillOutlets(owner, doc, doc["-2"]);
            keep(root);
            foreach (var o in doc.Awake)
                o.AwakeFromNib();
            root.AwakeFromNib();
            owner?.AwakeFromNib();
            return root;
        }

        /// <summary>
        /// Makes an object as unarchiving does: outlets are set before its constructor runs (the
        /// app's initWithCoder: constructors already use them), through initWithCoder: if it has one;
        /// then the values its element holds.
        /// </summary>
        static NSObject Create(Type type, Document doc, XElement element)
        {
            var obj = (NSObject)FormatterServices.GetUninitializedObject(type);
            if (element != null)
                doc.Made[(string)element.Attribute("id")] = obj;
            FillOutlets(obj, doc, element);
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo ctor;
            if ((ctor = type.GetConstructor(flags, null, new[] { typeof(NSCoder) }, null)) != null)
                ctor.Invoke(obj, new object[] { new NSCoder() });
            else if ((ctor = type.GetConstructor(flags, null, Type.EmptyTypes, null)) != null)
                ctor.Invoke(obj, null);
            else
                type.GetConstructor(flags, null, new[] { typeof(IntPtr) }, null).Invoke(obj, new object[] { IntPtr.Zero });
            if (element != null)
                Apply(obj, doc, element);
            return obj;
        }

        /// <summary>The object of the element, made once for the loading; with no element, a new one.</summary>
        static NSObject Get(Type type, Document doc, XElement element)
        {
            if (element == null || !doc.Made.TryGetValue((string)element.Attribute("id"), out NSObject obj))
            {
                obj = Create(type, doc, element);
                doc.Awake.Add(obj);
            }
            return obj;
        }

        static void FillOutlets(NSObject obj, Document doc, XElement element)
        {
            // The outlets the element connects, by property name.
            var connected = element?.Element("connections")?.Elements("outlet")
                .ToDictionary(o => (string)o.Attribute("property"), o => doc[(string)o.Attribute("destination")]) ?? new Dictionary<string, XElement>();
            for (Type t = obj?.GetType(); t != null && t != typeof(NSObject); t = t.BaseType)
                foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (p.IsDefined(typeof(OutletAttribute), false) && p.GetValue(obj) == null)
                    {
                        connected.TryGetValue(p.Name, out XElement target);
                        p.SetValue(obj, Get(p.PropertyType, doc, target));
                    }
        }

        /// <summary>The values the element gives the object it made.</summary>
        static void Apply(NSObject obj, Document doc, XElement element)
        {
            XElement cell = element.Elements().FirstOrDefault(e => (string)e.Attribute("key") == "cell");
            string id = (string)element.Attribute("identifier");
            if (obj is NSView view && id != null)
                view.Identifier = id;
            if (obj is NSButton button)
            {
                button.Title = (string)cell?.Attribute("title") ?? "";
                button.State = (string)cell?.Attribute("state") == "on" ? NSCellStateValue.On : NSCellStateValue.Off;
            }
            else if (obj is NSControl control && cell?.Attribute("title") != null)
                control.StringValue = (string)cell.Attribute("title");
            if (obj is NSButtonCell buttonCell && (string)element.Attribute("state") == "on")
                buttonCell.State = NSCellStateValue.On;
            if (obj is NSComboBox combo)
                foreach (XElement item in cell?.Element("objectValues")?.Elements("string") ?? Enumerable.Empty<XElement>())
                    combo.Add(new NSString(item.Value));
            if (obj is NSTabView tabView)
            {
                foreach (XElement item in element.Element("tabViewItems")?.Elements("tabViewItem") ?? Enumerable.Empty<XElement>())
                    tabView.Items.Add((NSTabViewItem)Get(typeof(NSTabViewItem), doc, item));
                tabView.SelectAt(0);
            }
            if (obj is NSTabViewItem tabItem)
            {
                tabItem.Label = (string)element.Attribute("label");
                XElement itemView = element.Elements("view").FirstOrDefault(e => (string)e.Attribute("key") == "view");
                if (itemView != null)
                    tabItem.View = (NSView)Get(typeof(NSView), doc, itemView);
            }
            if (obj is NSTableView table)
                foreach (XElement column in element.Element("tableColumns")?.Elements("tableColumn") ?? Enumerable.Empty<XElement>())
                    table.Columns.Add((NSTableColumn)Get(typeof(NSTableColumn), doc, column));
            if (obj is NSTableColumn tableColumn)
            {
                tableColumn.Identifier = id;
                tableColumn.Title = (string)element.Elements().FirstOrDefault(e => (string)e.Attribute("key") == "headerCell")?.Attribute("title");
            }
        }
    }
}
