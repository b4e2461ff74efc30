// Stand-in for the host framework's operation results (Jalbeno.Framework) and enum flag helpers (Jalbeno).
using System;
using System.Linq;

namespace Jalbeno.Framework
{
    public class OperationResult
    {
        public bool Success { get; set; }
        public bool IsCanceled { get; set; }
        public string Message { get; set; }

        public static OperationResult Succeeded()
        {
            return new OperationResult { Success = true };
        }

        public static OperationResult Canceled()
        {
            return new OperationResult { IsCanceled = true };
        }

        public static OperationResult Failed(string message)
        {
            return new OperationResult { Message = message };
        }
    }

    public class OperationResult<T> : OperationResult
    {
        public T ReturnValue { get; set; }

        public static OperationResult<T> Succeeded(T value)
        {
            return new OperationResult<T> { Success = true, ReturnValue = value };
        }

        public static new OperationResult<T> Failed(string message)
        {
            return new OperationResult<T> { Message = message };
        }
    }
}

// FlagType and IsFlaggedWith live in the root namespace: the module calls them from files that import
// neither Jalbeno.Framework nor any other namespace except data and annotation ones.
namespace Jalbeno
{
    public enum FlagType
    {
        Any,
        All
    }

    public static class EnumFlagExtensions
    {
        /// <summary>Any: at least one of the flags is set; All: every flag is set.</summary>
        public static bool IsFlaggedWith(this Enum value, FlagType type, params Enum[] flags)
        {
            return type == FlagType.All ? flags.All(value.IsFlaggedWith) : flags.Any(value.IsFlaggedWith);
        }

        public static bool IsFlaggedWith(this Enum value, Enum flag)
        {
            var bits = Convert.ToInt64(flag);
            return bits != 0 && (Convert.ToInt64(value) & bits) == bits;
        }
    }
}
