using System;
using System.Reflection;
 
/// <summary>
/// ã‚¯ãƒ©ã‚¹ã®æ·±ã„ã‚³ãƒ”ãƒ¼æ©Ÿèƒ½ã‚’æä¾›ã—ã¾ã™ã€‚
/// </summary>
public class Cloner
{
    /// <summary>
    /// æ·±ã„ã‚³ãƒ”ãƒ¼å‡¦ç†ã‚’è¡Œã„ã¾ã™
    /// </summary>
    public static T DeepCopy<T>(T obj)
    {
        // Null is rejected here, while Process returns null for nested null values, so only the
        // root object must be non-null.
        if (obj == null)
        {
            // nullã®å ´åˆã¯ä¾‹å¤–
            throw new ArgumentNullException("Object cannot be null");
        }
 
        // å†å¸°çš„ã«è¤‡è£½å‡¦ç†
        return (T)Process(obj);
    }
 
    /// <summary>
    /// æ·±ã„ã‚³ãƒ”ãƒ¼å‡¦ç†ã‚’è¡Œã„ã¾ã™ï¼ˆå†å¸°ï¼‰
    /// </summary>
    private static object Process(object obj)
    {
        if (obj == null)
            return null;
 
        Type type = obj.GetType();
 
        // Value types and strings are returned as-is; boxing already copies a value and strings
        // are immutable, so sharing them is harmless.
        if (type.IsValueType || type == typeof(string))
        {
            // å€¤åž‹ã®å ´åˆã¯ãã®ã¾ã¾æˆ»ã™
            return obj;
        }
        else if (type.IsArray)
        {
            // Arrayã®å ´åˆã¯è¦ç´ æ•°ã‚’å‰Šã£ã¦åž‹æƒ…å ±ã‚’å–å¾—ã—ã€ã‚¿ãƒ¼ã‚²ãƒƒãƒˆã®é…åˆ—ã®é•·ã•åˆ†ï¼ˆå†å¸°ï¼‰Copy
            Type elementType = type.GetElementType();
            var array = obj as Array;
            // Each element is copied recursively into a new array of the same element type and
            // length.
            Array copied = Array.CreateInstance(elementType, array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                copied.SetValue(Process(array.GetValue(i)), i);
            }
            return Convert.ChangeType(copied, obj.GetType());
        }
        else if (type.IsClass)
        {
            // ã‚¯ãƒ©ã‚¹ã®å ´åˆã¯ã‚¤ãƒ³ã‚¹ã‚¿ãƒ³ã‚¹ã‚’ç”Ÿæˆã—ã¦ãƒ•ã‚£ãƒ¼ãƒ«ãƒ‰æ¯Žã«å€¤ã‚’æ ¼ç´ï¼ˆå†å¸°ï¼‰
            object copied = Activator.CreateInstance(obj.GetType());
            // Only fields declared on this type are read; private fields inherited from base
            // classes are not returned by GetFields and keep their constructor defaults.
            FieldInfo[] fields = type.GetFields( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
            foreach (FieldInfo field in fields)
            {
                object fieldValue = field.GetValue(obj);
                // Null fields are skipped, leaving whatever value the new instance's constructor
                // assigned.
                if (fieldValue == null)
                    continue;
                // There is no tracking of visited objects, so a reference cycle recurses without
                // end, and a shared object is copied once per reference.
                field.SetValue(copied, Process(fieldValue));
            }
            return copied;
        }
        else
            throw new ArgumentException("Unknown type");
    }
}
