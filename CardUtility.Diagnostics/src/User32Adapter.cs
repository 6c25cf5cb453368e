/*
 * Exposes the user32 GetSystemMetrics call through IUser32 so it can be substituted. The native
 * int result is marshalled as bool, with nonzero meaning true.
 */
using CardUtility.Diagnostics.Abstractions;
using System.Runtime.InteropServices;

namespace CardUtility.Diagnostics
{
    public class User32Adapter : IUser32
    {
        private class User32Imports
        {
            [DllImport("user32")]
            public static extern bool GetSystemMetrics(int index);
        }

        public bool GetSystemMetrics(int index)
        {
            return User32Imports.GetSystemMetrics(index);
        }
    }
}
