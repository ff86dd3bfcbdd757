/*
 * An exception type that carries only a message, passed unchanged to Exception.
 */
using System;
using BravoNor.MapEditor;

namespace BravoNor.Editor
{
    public class ViewMapException : Exception
    {
        public ViewMapException(string message) : base(message) {}
    }
}
