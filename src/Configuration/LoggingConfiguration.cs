/*
 * Holds the log file name, a size limit in bytes, and two Serilog event levels.
 */
using Serilog.Events;

namespace Camelot.Configuration;

public class LoggingConfiguration
{
    public string? LogFileName { get; set; }

    public long LimitBytes { get; set; }

    public LogEventLevel DefaultLogLevel { get; set; }

    public LogEventLevel MicrosoftLogLevel { get; set; }
}
