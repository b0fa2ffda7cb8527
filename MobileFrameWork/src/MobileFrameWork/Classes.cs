/*
 * Groups stateless helpers: device model and platform lookups through the DeviceInfo plugin,
 * wrappers that hand SMS, email, phone calls and local notifications to their plugins, and two
 * text filters. One filter strips HTML-like tags and the other removes a fixed list of substrings
 * and characters. No method depends on another, so they can be called in any order.
 */
using Plugin.LocalNotifications;
using Plugin.Messaging;
using System;
using System.Text.RegularExpressions;

namespace MobileFrameWork
{
    public class Classes
    {
        #region Get Device Properties
        public string DeviceModel()
        {
            return Plugin.DeviceInfo.CrossDeviceInfo.Current.Model;
        }

        public string DevicePlatform()
        {
            return Plugin.DeviceInfo.CrossDeviceInfo.Current.Platform.ToString();
        }
        #endregion

        #region Messaging
        public void SendSms(string Recipient, string Message)
        {
            // The recipient and text go straight to the plugin's SMS messenger; nothing is
            // returned, so the caller gets no success signal.
            CrossMessaging.Current.SmsMessenger.SendSms(Recipient, Message);
        }

        public void SendEmail(string Email, string Subject, string Message)
        {
            CrossMessaging.Current.EmailMessenger.SendEmail(Email, Subject, Message);
        }

        public void MakePhoneCall(string PhoneNumber, string Name)
        {
            CrossMessaging.Current.PhoneDialer.MakePhoneCall(PhoneNumber, Name);
        }

        public bool LocalNotification(string Title, string Body)
        {
            try
            {

                // The notification is shown with id 0 on every call.
                CrossLocalNotifications.Current.Show(Title, Body, 0);
                return true;
            }
            catch (Exception)
            {
                // Any exception from the plugin becomes false, so callers check the result instead
                // of catching.
                return false;
            }
        }

        public string SMS(string Content, string Phone)
        {
            return null;
        }
        #endregion

        #region StringUpdate
        public string HtmlCodeClear(string Text)
        {

            // Null and empty input both yield an empty string rather than null.
            if (!string.IsNullOrEmpty(Text))
            {
                // The lazy pattern matches from a '<' to the nearest '>', and (.|\n) lets a match
                // span lines because '.' alone skips newlines; "<b>Hi</b>" becomes "Hi", and any
                // text between a '<' and a later '>' is removed as well.
                return Regex.Replace(Text, "<(.|\\n)*?>", string.Empty);
            }
            else
                return "";
        }

        public string SqlInj(string Text)
        {
            // Text must not be null, since Replace is called on it directly. Removals run in the
            // order written, each on the result of the one before, and every match becomes
            // nothing.
            string doubleqout = "\"";

            Text = Text.Replace("\"", "");
            Text = Text.Replace($"admin'--", "");
            Text = Text.Replace($"' or 0=0 --", "");
            Text = Text.Replace($"{doubleqout} or 0=0 --", "");
            Text = Text.Replace($"or 0=0 --", "");
            Text = Text.Replace($"' or 0=0 #", "");
            Text = Text.Replace($"{doubleqout} or 0=0 #", "");
            Text = Text.Replace($"or 0=0 #", "");
            Text = Text.Replace($"' or 'x'='x", "");
            Text = Text.Replace($"{doubleqout} or {doubleqout}x{doubleqout}={doubleqout}x", "");
            Text = Text.Replace($"') or ('x'='x", "");
            Text = Text.Replace($"' or 1=1--", "");
            Text = Text.Replace($"{doubleqout} or 1=1--", "");
            Text = Text.Replace($"or 1=1--", "");
            Text = Text.Replace($"' or a=a--", "");
            Text = Text.Replace($"{doubleqout} or {doubleqout}a{doubleqout}={doubleqout}a", "");
            Text = Text.Replace($"') or ('a'='a", "");
            Text = Text.Replace($"{doubleqout}) or ({doubleqout}a{doubleqout}={doubleqout}a", "");
            Text = Text.Replace($"hi{doubleqout} or {doubleqout}a{doubleqout}={doubleqout}a", "");
            Text = Text.Replace($"hi{doubleqout} or 1=1 --,", "");
            Text = Text.Replace($"hi' or 1=1 --", "");
            Text = Text.Replace($"hi' or 'a'='a", "");
            Text = Text.Replace($"hi') or ('a'='a", "");
            Text = Text.Replace($"hi{doubleqout})or({doubleqout}a{doubleqout}={doubleqout}a", "");
            Text = Text.Replace($"</script>", "");
            Text = Text.Replace($"<script>", "");
            // The word "script" is removed wherever it occurs, including inside longer words.
            Text = Text.Replace($"script", "");
            Text = Text.Replace("*", "");
            // Single characters are removed last; "a=b; c" loses '=' here and ';' below, giving
            // "ab c".
            Text = Text.Replace("=", "");
            Text = Text.Replace("<", "");
            Text = Text.Replace(">", "");
            Text = Text.Replace(";", "");
            Text = Text.Replace("(", "");
            Text = Text.Replace(")", "");
            Text = Text.Replace("+", "");
            Text = Text.Replace("#", "");
            Text = Text.Replace("'", "");
            Text = Text.Replace("+", "");
            Text = Text.Replace("%", "");
            Text = Text.Replace("?", "");
            Text = Text.Replace(",", "");

            return Text;
        }
        #endregion

    }
}
