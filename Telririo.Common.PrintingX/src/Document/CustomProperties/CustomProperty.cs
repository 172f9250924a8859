/*
 * A name, a value and a type for one custom document property. Each constructor fixes the type
 * from the value's C# type: string, int, bool or DateTime. A null value counts as empty, and
 * ToDefault turns such a value into empty text.
 */
using System;

namespace Telririo.Common.PrintingX.Document.CustomProperties
{
    public enum CustomPropertyType
    {
        YesNo,
        Text,
        DateTime,
        NumberInteger,
        NumberDouble
    }

    public class CustomProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public CustomPropertyType Type { get; set; }

        public CustomProperty(string name, string value)
        {
            Name = name;
            Value = value;
            Type = CustomPropertyType.Text;
        }

        public CustomProperty(string name, int value)
        {
            Name = name;
            Value = value;
            Type = CustomPropertyType.NumberInteger;
        }

        public CustomProperty(string name, bool value)
        {
            Name = name;
            Value = value;
            Type = CustomPropertyType.YesNo;
        }

        public CustomProperty(string name, DateTime value)
        {
            Name = name;
            Value = value;
            Type = CustomPropertyType.DateTime;
        }

        /// <summary>
        /// Example: name Pages, value 3 and type NumberInteger format as Pages/3/NumberInteger.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0}/{1}/{2}", Name, Value, Type);
        }

        public void ToDefault()
        {
            Value = string.Empty;
            Type = CustomPropertyType.Text;
        }

        /// <summary>
        /// Only null counts as empty; an empty string does not.
        /// </summary>
        public bool IsEmpty()
        {
            return Value == null;
        }
    }
}
