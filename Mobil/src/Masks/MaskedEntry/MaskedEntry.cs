/*
 * Inserts fixed literal characters into an Entry's text while the user types, following a Mask
 * string in which 'X' marks a free slot and every other character is a literal. Setting Mask
 * rebuilds the map from index to literal and attaches the text handler only when the mask is not
 * empty. Each text change then trims overflow, inserts missing literals and writes the text back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using XamarinEntry;
using static Xamarin.Forms.Entry;

namespace Mobil.Masks.MaskedEntry
{
    public class MaskedEntry : Entry
    {
        /// <summary>
        /// Maps a mask index to its literal character; null when the mask is empty, which makes the
        /// handler return at once.
        /// </summary>
        private IDictionary<int, char> _positions;

        public static readonly BindableProperty MaskProperty = BindableProperty.Create(nameof(Mask), typeof(string), typeof(CustomEntry),string.Empty, BindingMode.TwoWay);
        public string Mask
        {
            get { return GetValue(MaskProperty).ToString(); }
            set
            {
                SetValue(MaskProperty, value);
            }
        }
        public MaskedEntry()
        {
        }
        private void SetPositions()
        {
            if (string.IsNullOrEmpty(Mask))
            {
                _positions = null;
                return;
            }

            var positions = new Dictionary<int, char>();
            for (var i = 0; i < Mask.Length; i++)
            {
                // 'X' is the only free slot, and typed characters are not checked against it; for
                // "XX/XX" the map is {2:'/'}.
                if (Mask[i] != 'X')
                    positions.Add(i, Mask[i]);
            }
            _positions = positions;
        }
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = sender as Entry;
            var txt = entry.Text;
            if (string.IsNullOrWhiteSpace(txt) || _positions == null)
                return;

            if (txt.Length > Mask.Length)
            {
                // Drops one trailing character per change, and writing Text raises TextChanged
                // again.
                entry.Text = txt.Remove(txt.Length - 1);
                return;
            }

            foreach (var position in _positions)
            {
                if (txt.Length >= (position.Key + 1))
                {
                    var value = position.Value.ToString();
                    // With "XX/XX", typing "123" puts '3' at index 2, so '/' is inserted to give
                    // "12/3"; each insertion shifts the characters after it one place right.
                    if (txt.Substring(position.Key, 1) != value)
                        txt = txt.Insert(position.Key, value);
                }
            }
            // The handler runs again after this write; that pass finds every literal in place, so
            // the comparison ends the repeat.
            if (entry.Text != txt)
                entry.Text = txt;

        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == MaskProperty.PropertyName)
            {
                SetPositions();
                // Detaching first keeps the handler attached at most once when Mask is set
                // repeatedly.
                TextChanged -= OnEntryTextChanged;
                if (!string.IsNullOrEmpty(Mask))
                    TextChanged += OnEntryTextChanged;
            }
        }
    }
}
