// Plain stand-in for Xamarin.Mac's nib loading, with no drawing and no nib files: the class
// [Register]ed under the nib's name is made as unarchiving would make it, its [Outlet] properties
// (and the File's Owner's) get new controls of their declared types, then AwakeFromNib is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Foundation;

namespace AppKit
{
    public static class Nib
    {
        static Dictionary<string, Type> registered = new Dictionary<string, Type>();

        /// <summary>
        /// Texts the nibs give text-field outlets, keyed "Class.outlet": the nibs are unknown, so a
        /// test gives those the code relies on.
        /// </summary>
        public static readonly Dictionary<string, string> Texts = new Dictionary<string, string>();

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

        /// <summary>Loads the nib named name for owner: keep gets the root object before any AwakeFromNib.</summary>
        internal static T Load<T>(string name, NSObject owner, Action<T> keep) where T : NSObject
        {
            Type type = Find(name);
            if (type == null)
                return null;
            var awake = new List<NSObject>();
            var root = (T)Create(type, awake);
            FillOutlets(owner, awake);
            keep(root);
            foreach (var o in awake)
                o.AwakeFromNib();
            root.AwakeFromNib();
            owner?.AwakeFromNib();
            return root;
        }

        /// <summary>
        /// Makes an object as unarchiving does: outlets are set before its constructor runs (the
        /// app's initWithCoder: constructors already use them), through initWithCoder: if it has one.
        /// </summary>
        internal static NSObject Create(Type type, List<NSObject> awake)
        {
            var obj = (NSObject)FormatterServices.GetUninitializedObject(type);
            FillOutlets(obj, awake);
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo ctor;
            if ((ctor = type.GetConstructor(flags, null, new[] { typeof(NSCoder) }, null)) != null)
                ctor.Invoke(obj, new object[] { new NSCoder() });
            else if ((ctor = type.GetConstructor(flags, null, Type.EmptyTypes, null)) != null)
                ctor.Invoke(obj, null);
            else
                type.GetConstructor(flags, null, new[] { typeof(IntPtr) }, null).Invoke(obj, new object[] { IntPtr.Zero });
            return obj;
        }

        static void FillOutlets(NSObject obj, List<NSObject> awake)
        {
            for (Type t = obj?.GetType(); t != null && t != typeof(NSObject); t = t.BaseType)
                foreach (var p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (p.IsDefined(typeof(OutletAttribute), false) && p.GetValue(obj) == null)
                    {
                        var control = Create(p.PropertyType, awake);
                        p.SetValue(obj, control);
                        if (control is NSControl c && Texts.TryGetValue(t.Name + "." + p.Name, out string text))
                            c.StringValue = text;
                        awake.Add(control);
                    }
        }
    }
}
