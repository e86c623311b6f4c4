/*
 * Defines the exception raised for polygon clipper errors, which carries only a message text.
 */
using System;

namespace FenbeVan.PolygonClipper
{
    class ClipperException : Exception
    {
        public ClipperException(string description) : base(description) {}
    }
}
