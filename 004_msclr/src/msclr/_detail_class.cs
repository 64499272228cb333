/*
 * Holds two static string fields: one copied from the nested struct's readonly field, the other
 * set to null.
 */
namespace msclr
{
    internal struct _detail_class
    {
        public struct dummy_struct
        {
            public static readonly string dummy_string = "";
        }

        public static string _safe_true = dummy_struct.dummy_string;
        public static string _safe_false = null;
    }
}
