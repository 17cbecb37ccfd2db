/*
 * Stand-in for Karambolo.Extensions.Logging.File: AddFile registers a logger provider that appends
 * one line per entry (time, level, category, event id, message, then any exception) to each
 * configured file. A file's Path is taken relative to RootPath; missing folders are created.
 * The logging builder's filters decide which entries reach it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Karambolo.Extensions.Logging.File
{
    public class LogFileOptions
    {
        public string Path { get; set; }
    }

    public class FileLoggerOptions
    {
        public string RootPath { get; set; }

        public LogFileOptions[] Files { get; set; } = Array.Empty<LogFileOptions>();
    }

    public static class FileLoggerExtensions
    {
        public static ILoggingBuilder AddFile(this ILoggingBuilder builder, Action<FileLoggerOptions> configure)
        {
            var options = new FileLoggerOptions();
            configure?.Invoke(options);
            builder.Services.AddSingleton<ILoggerProvider>(new FileLoggerProvider(options));
            return builder;
        }
    }

    public sealed class FileLoggerProvider : ILoggerProvider
    {
        private readonly object _gate = new object();
        private readonly List<string> _paths = new List<string>();

        public FileLoggerProvider(FileLoggerOptions options)
        {
            foreach (var file in options.Files ?? Array.Empty<LogFileOptions>())
            {
                if (!string.IsNullOrEmpty(file?.Path))
                {
                    _paths.Add(System.IO.Path.Combine(options.RootPath ?? AppContext.BaseDirectory, file.Path));
                }
            }
        }

        public ILogger CreateLogger(string categoryName) => new FileLogger(this, categoryName);

        public void Dispose()
        {
        }

        private void Write(string line)
        {
            lock (_gate)
            {
                foreach (var path in _paths)
                {
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path))!);
                    // Each entry is appended synchronously under one lock, while the library
                    // queues entries and writes them on a background task.
                    System.IO.File.AppendAllText(path, line);
                }
            }
        }

        private sealed class FileLogger : ILogger
        {
            private readonly FileLoggerProvider _provider;
            private readonly string _category;

            public FileLogger(FileLoggerProvider provider, string category)
            {
                _provider = provider;
                _category = category;
            }

            /// <summary>
            /// Scopes are dropped in this stub; the library can write them into each line when
            /// IncludeScopes is set.
            /// </summary>
            public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

            public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
            {
                if (!IsEnabled(logLevel)) return;

                var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff zzz} {1} {2}[{3}] {4}{5}",
                    DateTimeOffset.Now, logLevel, _category, eventId.Id, formatter(state, exception),
                    exception == null ? string.Empty : Environment.NewLine + exception);
                _provider.Write(line + Environment.NewLine);
            }
        }
    }
}
