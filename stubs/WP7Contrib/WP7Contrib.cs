// Stand-ins for the parts of WP7Contrib that the app uses (no registry serves it): its
// ObservableCollection, the ResourceClientFactory and the ReminderManager. Like the phone's
// scheduler, the ReminderManager replaces a reminder of the same name and refuses one whose time
// has passed; it writes one line for each reminder that it adds.
using System;
using System.Collections.Generic;
using Microsoft.Phone.Scheduler;

namespace WP7Contrib.Collections
{
    public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>
    {
        public ObservableCollection()
        {
        }

        public ObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }
    }
}

namespace WP7Contrib.Communications
{
    public class ResourceClientFactory
    {
    }
}

namespace WP7Contrib.Services.Scheduling
{
    public static class ReminderManager
    {
        private static readonly HashSet<string> reminders = new HashSet<string>();

        public static void AddReminder(string name, string title, string content, DateTime beginTime, Uri navigationUri, RecurrenceInterval recurrence)
        {
            if (beginTime <= DateTime.Now)
            {
                throw new InvalidOperationException("The reminder's begin time has passed.");
            }

            reminders.Add(name);
            Console.WriteLine("Reminder {0}: {1}, {2}, at {3:yyyy-MM-dd HH:mm}, opens {4}", name, title, content, beginTime, navigationUri);
        }

        public static void RemoveReminder(string name)
        {
            reminders.Remove(name);
        }

        public static bool HasReminder(string name)
        {
            return reminders.Contains(name);
        }
    }
}
