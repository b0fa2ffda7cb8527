// Stand-in for Rg.Plugins.Popup (not served by any registry here): the stack of open popups,
// which the phone stand-in shows on top of MainPage.
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        /// <summary>
        /// Open popups, the top one last.
        /// </summary>
        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            // Parented to the application so its resources resolve; the page under it gets no
            // Disappearing.
            page.Parent = Application.Current;
            _popupStack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (_popupStack.Count == 0)
                throw new InvalidOperationException("No popup is open.");
            Remove(_popupStack[_popupStack.Count - 1]);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            while (_popupStack.Count > 0)
                Remove(_popupStack[_popupStack.Count - 1]);
            return Task.CompletedTask;
        }

        void Remove(PopupPage page)
        {
            _popupStack.Remove(page);
            page.SendDisappearing();
        }
    }
}
