// Stand-ins for Xam.Plugin.DeviceInfo, Xam.Plugins.Messaging and Xam.Plugins.Notifier (not served
// by any registry here): the phone's model and platform, and SMS, e-mail, calls and local
// notifications, each written as one line on standard output saying what the phone would do.
using System;

namespace Plugin.DeviceInfo
{
    public enum Platform
    {
        Android,
        iOS
    }

    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        public string Model { get; } = "Phone stand-in";
        public Platform Platform { get; } = Platform.Android;
    }
}

namespace Plugin.Messaging
{
    public class CrossMessaging
    {
        public static CrossMessaging Current { get; } = new CrossMessaging();

        public SmsMessenger SmsMessenger { get; } = new SmsMessenger();
        public EmailMessenger EmailMessenger { get; } = new EmailMessenger();
        public PhoneDialer PhoneDialer { get; } = new PhoneDialer();
    }

    public class SmsMessenger
    {
        public void SendSms(string recipient, string message) => Console.WriteLine($"phone: SMS to {recipient}: {message}");
    }

    public class EmailMessenger
    {
        public void SendEmail(string to, string subject, string message) => Console.WriteLine($"phone: e-mail to {to}, subject {subject}: {message}");
    }

    public class PhoneDialer
    {
        public void MakePhoneCall(string number, string name) => Console.WriteLine($"phone: call {number} ({name})");
    }
}

namespace Plugin.LocalNotifications
{
    public class CrossLocalNotifications
    {
        public static CrossLocalNotifications Current { get; } = new CrossLocalNotifications();

        public void Show(string title, string body, int id) => Console.WriteLine($"phone: notification {id}: {title}: {body}");
    }
}
