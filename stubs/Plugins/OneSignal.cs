// Stand-in for Com.OneSignal (not served by any registry here): push registration. It gives the
// app a player id and a push token made once per install, kept in a file beside the app's data,
// and calls back on the UI thread as the real service does once it has them.
using Com.OneSignal.Abstractions;
using System;
using System.IO;
using Xamarin.Forms;

namespace Com.OneSignal.Abstractions
{
    public delegate void IdsAvailableCallback(string playerID, string pushToken);
}

namespace Com.OneSignal
{
    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();

        public OneSignal StartInit(string appId) => this;

        public void EndInit()
        {
        }

        public void IdsAvailable(IdsAvailableCallback callback)
        {
            var ids = Ids();
            Device.BeginInvokeOnMainThread(() => callback(ids[0], ids[1]));
        }

        static string[] Ids()
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OneSignalIds.txt");
            if (!File.Exists(file))
                File.WriteAllLines(file, new[] { Guid.NewGuid().ToString(), Guid.NewGuid().ToString("N") });
            return File.ReadAllLines(file);
        }
    }
}
