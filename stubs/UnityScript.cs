// Stand-in for UnityScript's runtime library (not available outside Unity): the dynamic array
// that the game's converted scripts build their tables with.
using System;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly object[] items;

        public Array(object[] items)
        {
            this.items = items;
        }

        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Length);
            for (int i = 0; i < items.Length; i++)
                result.SetValue(Convert.ChangeType(items[i], type), i);
            return result;
        }
    }
}
