/*
 * A value type that holds a length in inches as a double. It offers conversions from dxa and
 * pixels, value equality, ordering, and arithmetic with plain numbers. Equality and ordering
 * compare the raw doubles with no tolerance.
 */
using System;

namespace Telririo.Common.PrintingX.Document
{
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    public struct Inches : IEquatable<Inches>, IComparable<Inches>, IComparable
    {
        /// <summary>
        /// A dxa is a twentieth of a point, so there are 1440 per inch. Example: 720 dxa gives 0.5
        /// inches.
        /// </summary>
        public static Inches FromDxa(float valueInDxa)
        {
            return new Inches(valueInDxa / 1440);
        }

        /// <summary>
        /// The division is done in float. Example: 300 pixels at 96 ppi gives 3.125 inches. A
        /// resolution of zero gives infinity, or NaN when pixels is also zero.
        /// </summary>
        public static Inches FromPixels(int pixels, float resolution)
        {
            return new Inches(pixels / resolution);
        }

        public double Value { get; }

        public Inches(double value)
        {
            Value = value;
        }

        public int CompareTo(Inches other)
        {
            return Value.CompareTo(other.Value);
        }

        public int CompareTo(object other)
        {
            // Any argument that is not an Inches makes this throw ArgumentException instead of
            // ordering it.
            if (!(other is Inches))
            {
                throw new ArgumentException("Compared value (of type " + other.GetType().Name + ") is not of type Inches.");
            }

            return CompareTo((Inches) other);
        }

        /// <summary>
        /// Exact double equality, so results of rounding can differ: 0.1 + 0.2 does not equal 0.3.
        /// Double.Equals treats NaN as equal to NaN, so == holds for two NaN values while &lt; and
        /// &gt; are both false.
        /// </summary>
        public bool Equals(Inches other)
        {
            return other.Value.Equals(Value);
        }

        public override bool Equals(object other)
        {
            return other is Inches && Equals((Inches) other);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static bool operator ==(Inches lhs, Inches rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Inches lhs, Inches rhs)
        {
            return !(lhs == rhs);
        }

        public static bool operator >(Inches lhs, Inches rhs)
        {
            return lhs.Value > rhs.Value;
        }

        public static bool operator <(Inches lhs, Inches rhs)
        {
            return lhs.Value < rhs.Value;
        }

        public static bool operator >=(Inches lhs, Inches rhs)
        {
            // Built from > and ==, so a NaN value also passes >= when compared to NaN, through the
            // Equals rule above.
            return lhs > rhs || lhs == rhs;
        }

        public static bool operator <=(Inches lhs, Inches rhs)
        {
            return lhs < rhs || lhs == rhs;
        }

        public static Inches operator +(Inches lhs, Inches rhs)
        {
            return new Inches(lhs.Value + rhs.Value);
        }

        public static Inches operator -(Inches lhs, Inches rhs)
        {
            return new Inches(lhs.Value - rhs.Value);
        }

        /// <summary>
        /// Only scaling by a plain number is offered; there is no Inches times Inches operator.
        /// </summary>
        public static Inches operator *(Inches lhs, int rhs)
        {
            return new Inches(lhs.Value * rhs);
        }

        public static Inches operator /(Inches lhs, int rhs)
        {
            return new Inches(lhs.Value / rhs);
        }

        public static Inches operator *(Inches lhs, double rhs)
        {
            return new Inches(lhs.Value * rhs);
        }

        public static Inches operator /(Inches lhs, double rhs)
        {
            return new Inches(lhs.Value / rhs);
        }
    }
}
