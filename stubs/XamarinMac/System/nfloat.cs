// Plain stand-in for Xamarin.Mac's System.nfloat, with no drawing: a 64-bit float with the
// conversions of the host (int/float in implicitly, double out implicitly, double in only by cast).
namespace System
{
    public struct nfloat
    {
        readonly double v;
        public nfloat(double value) { v = value; }

        public static implicit operator nfloat(int value) => new nfloat(value);
        public static implicit operator nfloat(float value) => new nfloat(value);
        public static explicit operator nfloat(double value) => new nfloat(value);
        public static implicit operator double(nfloat value) => value.v;

        public static nfloat operator +(nfloat a, nfloat b) => new nfloat(a.v + b.v);
        public static nfloat operator -(nfloat a, nfloat b) => new nfloat(a.v - b.v);
        public static nfloat operator /(nfloat a, nfloat b) => new nfloat(a.v / b.v);
        public static bool operator ==(nfloat a, nfloat b) => a.v == b.v;
        public static bool operator !=(nfloat a, nfloat b) => a.v != b.v;
        public static bool operator <(nfloat a, nfloat b) => a.v < b.v;
        public static bool operator >(nfloat a, nfloat b) => a.v > b.v;
        public static bool operator <=(nfloat a, nfloat b) => a.v <= b.v;
        public static bool operator >=(nfloat a, nfloat b) => a.v >= b.v;

        public override bool Equals(object obj) => obj is nfloat f && v.Equals(f.v);
        public override int GetHashCode() => v.GetHashCode();
        public override string ToString() => v.ToString();
    }
}
