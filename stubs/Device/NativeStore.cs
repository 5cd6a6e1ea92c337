// Stand-in for the kuaiyong store: loads native/kuaiyong.c's library for the game's DllImport("__Internal").
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Device
{
    public static class NativeStore
    {
        private static IntPtr handle;
        private static readonly HashSet<Assembly> registered = new HashSet<Assembly>();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr StringFn();
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int IntFn();

        private static IntPtr Library
        {
            get
            {
                if (handle == IntPtr.Zero)
                    handle = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libkuaiyong.so"));
                return handle;
            }
        }

        public static void Register(Assembly game)
        {
            lock (registered)
            {
                if (!registered.Add(game))
                    return;
                NativeLibrary.SetDllImportResolver(game, (name, asm, path) => name == "__Internal" ? Library : IntPtr.Zero);
            }
        }

        // "order|price|server index|name|player id" of the last BuyStone call
        public static string LastOrder
        {
            get { return Marshal.PtrToStringUTF8(Marshal.GetDelegateForFunctionPointer<StringFn>(NativeLibrary.GetExport(Library, "kuaiyong_last_order"))()); }
        }

        public static int OrderCount
        {
            get { return Marshal.GetDelegateForFunctionPointer<IntFn>(NativeLibrary.GetExport(Library, "kuaiyong_order_count"))(); }
        }
    }
}
