// Stand-in for the Small Basic library's Primitive: a value that holds a number or a text.
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// Keeps each value only as its invariant-culture text and parses it again at every numeric
    /// use; unlike the real Primitive it holds no array entries and has no division operator.
    /// </summary>
    public struct Primitive
    {
        private readonly string text;

        private Primitive(string text) { this.text = text; }

        public static implicit operator Primitive(int number) { return new Primitive(number.ToString(CultureInfo.InvariantCulture)); }
        public static implicit operator Primitive(double number) { return new Primitive(number.ToString(CultureInfo.InvariantCulture)); }
        public static implicit operator Primitive(string text) { return new Primitive(text); }

        internal double Number { get { double number; IsNumber(out number); return number; } }

        private bool IsNumber(out double number)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        public override string ToString() { return text ?? ""; }

        public static Primitive operator +(Primitive a, Primitive b)
        {
            double x, y;
            return a.IsNumber(out x) && b.IsNumber(out y) ? (Primitive)(x + y) : a.ToString() + b.ToString();
        }

        public static Primitive operator -(Primitive a, Primitive b) { return a.Number - b.Number; }
        public static Primitive operator *(Primitive a, Primitive b) { return a.Number * b.Number; }

        public static Primitive operator ==(Primitive a, Primitive b)
        {
            double x, y;
            return Of(a.IsNumber(out x) && b.IsNumber(out y) ? x == y : a.ToString() == b.ToString());
        }

        public static Primitive operator !=(Primitive a, Primitive b) { return Of(!ConvertToBoolean(a == b)); }
        public static Primitive operator <(Primitive a, Primitive b) { return Of(a.Number < b.Number); }
        public static Primitive operator >(Primitive a, Primitive b) { return Of(a.Number > b.Number); }
        public static Primitive operator <=(Primitive a, Primitive b) { return Of(a.Number <= b.Number); }
        public static Primitive operator >=(Primitive a, Primitive b) { return Of(a.Number >= b.Number); }
        public static Primitive op_And(Primitive a, Primitive b) { return Of(ConvertToBoolean(a) && ConvertToBoolean(b)); }
        public static Primitive op_Or(Primitive a, Primitive b) { return Of(ConvertToBoolean(a) || ConvertToBoolean(b)); }

        public static bool ConvertToBoolean(Primitive value)
        {
            return string.Equals(value.text, "True", System.StringComparison.OrdinalIgnoreCase);
        }

        private static Primitive Of(bool value) { return value ? "True" : "False"; }
    }
}
