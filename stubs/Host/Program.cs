// The start: plays the phone for the app. It makes the app's Application class, launches the activity
// marked MainLauncher through the Android stand-in, then reads one command a line from standard input
// (README, "The start"). `--data DIR` names the folder for the app's files (default: a new temporary one).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int data = Array.IndexOf(args, "--data");
            ActivityThread.DataDir = data >= 0 && data + 1 < args.Length
                ? Path.GetFullPath(args[data + 1])
                : Directory.CreateTempSubdirectory("gartatec-").FullName;
            Directory.CreateDirectory(ActivityThread.DataDir);

            var app = typeof(Gartatec.Resource).Assembly;
            var launcher = Launcher(app);
            if (launcher == null)
            {
                Console.Error.WriteLine("The app has no activity marked MainLauncher in this build (its launcher does not compile yet).");
                return 1;
            }
            ActivityThread.Bind(app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract));
            ActivityThread.Launch(new Intent(ActivityThread.Application, launcher));
            ActivityThread.RunPending();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line == "quit") break;
                try
                {
                    Run(line);
                    ActivityThread.RunPending();
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
                }
            }
            return 0;
        }

        public static Type Launcher(Assembly app) =>
            app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        private static void Run(string line)
        {
            var words = line.Split(' ', 2);
            switch (words[0])
            {
                case "screen":
                    foreach (var activity in ActivityThread.Stack)
                        Console.WriteLine(activity.GetType().FullName + (activity == ActivityThread.Current ? " (shown)" : ""));
                    break;
                case "back":
                    ActivityThread.Current?.OnBackPressed();
                    break;
                default:
                    throw new InvalidOperationException("unknown command: " + words[0]);
            }
        }
    }
}
