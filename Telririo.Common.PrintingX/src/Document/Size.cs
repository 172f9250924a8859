/*
 * Holds a non-negative width and height as an immutable value with equality. The == operator
 * compares both dimensions with double ==. Equals treats any two empty sizes as equal, whatever
 * their heights, and compares with double.Equals; GetHashCode returns 0 for empty sizes to match.
 */
using System;

namespace Telririo.Common.PrintingX.Document
{
    public struct Size
    {
        internal double _width;
        internal double _height;
	
        public Size(double width, double height)
        {
            if (width < 0 || height < 0)
                throw new ArgumentException("Size_WidthAndHeightCannotBeNegative");
            this._width = width;
            this._height = height;
        }

        public double Width
        {
            get
            {
                return this._width;
            }
        }

        public double Height
        {
            get
            {
                return this._height;
            }
        }
	
        public static bool operator ==(Size size1, Size size2)
        {
            if (size1.Width == size2.Width)
                return size1.Height == size2.Height;
            return false;
        }

        public static bool operator !=(Size size1, Size size2)
        {
            return !(size1 == size2);
        }

        /// <summary>
        /// True only for a negative width, which the constructor rejects, so only code in this
        /// assembly writing _width directly yields it; default (0, 0) is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this._width < 0.0;
            }
        }

        /// <summary>
        /// Unlike ==, double.Equals counts NaN equal to NaN, and the constructor accepts NaN
        /// because NaN &lt; 0 is false.
        /// </summary>
        public static bool Equals(Size size1, Size size2)
        {
            if (size1.IsEmpty)
                return size2.IsEmpty;
            if (size1.Width.Equals(size2.Width))
                return size1.Height.Equals(size2.Height);
            return false;
        }

        public override bool Equals(object o)
        {
            return o is Size size && Size.Equals(this, size);
        }

        public bool Equals(Size value)
        {
            return Size.Equals(this, value);
        }

        public override int GetHashCode()
        {
            if (!this.IsEmpty)
                return this.Width.GetHashCode() ^ this.Height.GetHashCode();
            return 0;
        }
    }
}
