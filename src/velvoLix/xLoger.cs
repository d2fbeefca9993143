using Serilog.Events;
using velvoLix.Model.Security;

namespace velvoLix
{
    /// <summary>
    /// Writes one log entry through Serilog's global logger. The kind, result and entity travel as
    /// properties, so the message template can name {Entity} and {EntityId}.
    /// </summary>
    public static class xLoger
    {
        public static void Log(LogEventLevel level, xLogType type, xResultType result, string message, Type? entityType = null, Guid? entityId = null, string? description = null, object? input = null, Exception? exception = null)
        {
            Serilog.Log.ForContext("EventType", type)
                .ForContext("Result", result)
                .ForContext("Entity", entityType?.Name)
                .ForContext("EntityId", entityId)
                .ForContext("Description", description)
                .ForContext("Input", input, destructureObjects: true)
                .Write(level, exception, message);
        }
    }
}
