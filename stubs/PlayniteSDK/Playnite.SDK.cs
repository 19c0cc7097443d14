// Stand-in for the host's SDK (Playnite.SDK), which no registry here serves: only the members that the
// plug-in calls, written from its callers. The host itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Playnite.SDK
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public void SetValue<T>(ref T property, T value, [CallerMemberName] string propertyName = null)
        {
            property = value;
            OnPropertyChanged(propertyName);
        }
    }

    public interface ISettings
    {
        void BeginEdit();
        void CancelEdit();
        void EndEdit();
        bool VerifySettings(out List<string> errors);
    }

    public interface IPlaynitePathsAPI
    {
        string ExtensionsDataPath { get; }
    }

    public interface IPlayniteAPI
    {
        IPlaynitePathsAPI Paths { get; }
    }

    public interface ILogger
    {
        void Warn(string message);
    }

    public static class LogManager
    {
        private class ConsoleLogger : ILogger
        {
            public void Warn(string message)
            {
                Console.Error.WriteLine("WARN: " + message);
            }
        }

        public static ILogger GetLogger()
        {
            // This stub's logger writes warnings to standard error with a "WARN: " prefix, while
            // Playnite's LogManager gives a logger that writes to the host's log.
            return new ConsoleLogger();
        }
    }
}
