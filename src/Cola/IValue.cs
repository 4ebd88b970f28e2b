/*
 * Read-write numeric value identified by a Guid.
 */
using System;

namespace Cola
{
    public interface IValue
    {
        Guid Guid { get; }
        double Value { get; set; }
    }
}
