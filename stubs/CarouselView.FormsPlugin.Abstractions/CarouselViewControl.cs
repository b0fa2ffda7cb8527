// Stand-in for CarouselView.FormsPlugin (not served by any registry here): the carousel's
// bindable properties as AnaSayfa.xaml sets them. It has no renderer; the phone stand-in lists
// its items and marks the one at Position.
using System;
using System.Collections;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public enum CarouselViewOrientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Only bindable properties are kept here. The plugin's control also raises PositionSelected
    /// and Scrolled events and draws swipeable pages through its renderers, while this view
    /// declares no events and draws nothing.
    /// </summary>
    public class CarouselViewControl : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl));
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay);
        public static readonly BindableProperty ShowIndicatorsProperty = BindableProperty.Create(nameof(ShowIndicators), typeof(bool), typeof(CarouselViewControl), false);
        public static readonly BindableProperty ShowArrowsProperty = BindableProperty.Create(nameof(ShowArrows), typeof(bool), typeof(CarouselViewControl), false);
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(CarouselViewOrientation), typeof(CarouselViewControl), CarouselViewOrientation.Horizontal);
        public static readonly BindableProperty InterPageSpacingProperty = BindableProperty.Create(nameof(InterPageSpacing), typeof(int), typeof(CarouselViewControl), 0);
        public static readonly BindableProperty ArrowsSizeProperty = BindableProperty.Create(nameof(ArrowsSize), typeof(int), typeof(CarouselViewControl), 0);
        public static readonly BindableProperty ArrowsBackgroundColorProperty = BindableProperty.Create(nameof(ArrowsBackgroundColor), typeof(Color), typeof(CarouselViewControl), Color.Default);
        public static readonly BindableProperty ArrowsTintColorProperty = BindableProperty.Create(nameof(ArrowsTintColor), typeof(Color), typeof(CarouselViewControl), Color.Default);
        public static readonly BindableProperty IsSwipeEnabledProperty = BindableProperty.Create(nameof(IsSwipeEnabled), typeof(bool), typeof(CarouselViewControl), true);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public bool ShowIndicators { get => (bool)GetValue(ShowIndicatorsProperty); set => SetValue(ShowIndicatorsProperty, value); }
        public bool ShowArrows { get => (bool)GetValue(ShowArrowsProperty); set => SetValue(ShowArrowsProperty, value); }
        public CarouselViewOrientation Orientation { get => (CarouselViewOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public int InterPageSpacing { get => (int)GetValue(InterPageSpacingProperty); set => SetValue(InterPageSpacingProperty, value); }
        public int ArrowsSize { get => (int)GetValue(ArrowsSizeProperty); set => SetValue(ArrowsSizeProperty, value); }
        public Color ArrowsBackgroundColor { get => (Color)GetValue(ArrowsBackgroundColorProperty); set => SetValue(ArrowsBackgroundColorProperty, value); }
        public Color ArrowsTintColor { get => (Color)GetValue(ArrowsTintColorProperty); set => SetValue(ArrowsTintColorProperty, value); }
        public bool IsSwipeEnabled { get => (bool)GetValue(IsSwipeEnabledProperty); set => SetValue(IsSwipeEnabledProperty, value); }
    }

    /// <summary>
    /// This class is empty here; the plugin's PositionSelectedEventArgs carries the new position in
    /// NewValue.
    /// </summary>
    public class PositionSelectedEventArgs : EventArgs
    {
    }

    public class ScrolledEventArgs : EventArgs
    {
    }
}
