using System;
using System.Collections.Generic;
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
        return (T)Process(obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
    }
 
    /// <summary>
    /// æ·±ã„ã‚³ãƒ”ãƒ¼å‡¦ç†ã‚’è¡Œã„ã¾ã™ï¼ˆå†å¸°ï¼‰
    /// </summary>
    private static object Process(object obj, Dictionary<object, object> copies)
    {
        if (obj == null)
            return null;
 
        // An object already met is copied once, so back-references and shared objects keep their
        // shape in the copy.
        if (copies.TryGetValue(obj, out object done))
            return done;

        Type type = obj.GetType();
 
        // Primitives, enums and strings are returned as-is; boxing already copies a value and strings
        // are immutable, so sharing them is harmless. Other structs are copied field by field below.
        if (type.IsPrimitive || type.IsEnum || type == typeof(string))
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
            copies.Add(obj, copied);
            for (int i = 0; i < array.Length; i++)
            {
                copied.SetValue(Process(array.GetValue(i), copies), i);
            }
            return copied;
        }
        else if (type.IsClass || type.IsValueType)
        {
            // ã‚¯ãƒ©ã‚¹ã®å ´åˆã¯ã‚¤ãƒ³ã‚¹ã‚¿ãƒ³ã‚¹ã‚’ç”Ÿæˆã—ã¦ãƒ•ã‚£ãƒ¼ãƒ«ãƒ‰æ¯Žã«å€¤ã‚’æ ¼ç´ï¼ˆå†å¸°ï¼‰
            object copied = Activator.CreateInstance(obj.GetType());
            copies.Add(obj, copied);
            // The fields of this type and of each base class are read, private ones included; a null
            // field is copied as null.
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type declaring = type; declaring != null; declaring = declaring.BaseType)
                fields.AddRange(declaring.GetFields( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly ));
            foreach (FieldInfo field in fields)
            {
                object fieldValue = field.GetValue(obj);
                field.SetValue(copied, Process(fieldValue, copies));
            }
            return copied;
        }
        else
            throw new ArgumentException("Unknown type");
    }
}
