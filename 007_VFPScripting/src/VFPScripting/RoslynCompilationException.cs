/*
 * Exception that carries Roslyn's EmitResult, so callers can inspect the diagnostics of a failed
 * build.
 */
using System;
using Microsoft.CodeAnalysis.Emit;

namespace VFPScripting
{
    public class RoslynCompilationException : Exception
    {
        public EmitResult Result { get; }
        public RoslynCompilationException(string message, EmitResult result) : base(message)
        {
            Result = result;
        }
    }
}
