/*
 * Serializable record of one log call: its type, context object, format string and arguments,
 * stamped with the UTC time of creation.
 */
using System;
using UnityEngine;

[Serializable]
public class LogMessage
{
    public LogType LogType;

    public DateTime TimeStampUtc;

    public UnityEngine.Object Context;

    public string Format;
    public object[] FormatArgs;
    public LogMessage(LogType logType, UnityEngine.Object context, string format, params object[] args)
    {
        LogType = logType;
        Context = context;

        Format = format;
        FormatArgs = args;

        TimeStampUtc = DateTime.UtcNow;
    }

    /// <summary>
    /// Formats again on every read; if the format has more placeholders than FormatArgs holds,
    /// string.Format throws FormatException.
    /// </summary>
    public string Text { get { return string.Format(Format, FormatArgs); } }

}
