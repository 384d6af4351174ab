/*
 * Tags 1 to 7 naming JSON node kinds: array, class, plain value, and int, double, bool and float
 * values.
 */
using System;

namespace ELVONO.FIZZJSON
{
    public enum JSONBinaryTag
    {
        Array       = 1,
        Class       = 2,
        Value       = 3,
        IntValue    = 4,
        DoubleValue = 5,        
        BoolValue   = 6,
        FloatValue  = 7,
    }
}
