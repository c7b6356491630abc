// The start: plays the phone for the app. It makes the app's Application class, launches the activity
// marked MainLauncher through the Android stand-in, then reads one command a line from standard input
// (README, "The host's commands"). `--data DIR` names the folder for the app's files (default: a new
// temporary one). After each command the UI loop runs until it is quiet.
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
            // The app's cloud client reads its server address from this setting: the cloud stand-in.
            if (Environment.GetEnvironmentVariable(Cloud.CloudServer.UrlSetting) == null)
                Environment.SetEnvironmentVariable(Cloud.CloudServer.UrlSetting, Cloud.CloudServer.Start());

            var app = typeof(Gartatec.Resource).Assembly;
            var launcher = Launcher(app);
            if (launcher == null)
            {
                Console.Error.WriteLine("The app has no activity marked MainLauncher in this build (its launcher does not compile yet).");
                return 1;
            }
            try
            {
                Start(app, launcher);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: the app did not start: " + Commands.Describe(e));
                return 1;
            }

            string line;
            while (!ActivityThread.ExitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line == "quit") break;
                try
                {
                    ActivityThread.RunPending();
                    Commands.Run(line, Console.Out);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + Commands.Describe(e));
                }
                try { ActivityThread.RunUntilIdle(); }
                catch (Exception e) { Console.WriteLine("error: " + Commands.Describe(e)); }
                if (ActivityThread.ExitRequested) Console.WriteLine("(the app has closed)");
            }
            return ActivityThread.ExitCode;
        }

        /// <summary>Binds the app (resources, Application) and launches its first screen; the UI loop runs until quiet.</summary>
        public static Activity Start(Assembly app, Type launcher)
        {
            Android.Content.Res.ResourceTable.ResourceClass = app.GetType("Gartatec.Resource");
            ActivityThread.AppAssembly = app;
            Android.Views.LayoutInflater.ResetTypes();
            ActivityThread.Bind(app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<ApplicationAttribute>() != null)
                ?? app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract));
            var activity = ActivityThread.Launch(new Intent(ActivityThread.Application, launcher) { Action = Intent.ActionMain });
            ActivityThread.RunUntilIdle();
            return activity;
        }

        public static Type Launcher(Assembly app) =>
            Types(app).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        private static Type[] Types(Assembly app)
        {
            try { return app.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }
    }
}
