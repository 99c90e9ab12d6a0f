/*
 * Key identifiers with explicit codes: Enter 13, Space 32, the arrows 37 to 40, letters, function
 * keys, and delete, add, multiply and escape.
 */
namespace Cashier.Model
{
    public enum EKey
    {
        Enter = 13,
        Space = 32,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        a = 65,
        b = 66,
        c = 67,
        d = 68,
        e = 69,
        f = 70,
        g = 71,
        h = 72,
        i = 73,
        j = 74,
        k = 75,
        l = 76,
        m = 77,
        n = 78,
        o = 79,
        p = 80,
        q = 81,
        r = 82,
        s = 83,
        t = 84,
        u = 85,
        v = 86,
        w = 87,
        x = 88,
        y = 89,
        z = 90,
        /// <summary>
        /// F1 to F12 take consecutive values from 112, as the letters a to z do from 65. A code can
        /// therefore be derived by offset: F5 is 112 + 4 = 116, and e is 65 + 4 = 69.
        /// </summary>
        F1 = 112,
        F2 = 113,
        F3 = 114,
        F4 = 115,
        F5 = 116,
        F6 = 117,
        F7 = 118,
        F8 = 119,
        F9 = 120,
        F10 = 121,
        F11 = 122,
        F12 = 123,
        delete = 46,
        add = 107,
        multiply = 106,
        escape = 27
    }
}
