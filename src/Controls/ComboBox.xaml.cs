/*
 * Extends the WPF ComboBox with dependency properties for a warning flag, box and arrow sizes,
 * popup styling and per-state brushes, so markup, styles and bindings can set them. The class adds
 * no behaviour of its own. Each property is a registration plus a wrapper that only calls GetValue
 * or SetValue. Values flow from XAML or bindings into the property system and out to whatever
 * markup reads them. The constructor runs InitializeComponent first so the paired XAML is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Norremex.Controls
{
    /// <summary>
    /// ComboBox.xaml 的互動邏輯
    /// </summary>
    public partial class ComboBox : System.Windows.Controls.ComboBox
    {
        public ComboBox()
        {
            // Loads the XAML paired with this partial class; without it, the content and resources
            // declared in markup are never created.
            InitializeComponent();
        }
       

        #region 相依性屬性及屬性


        /// <summary>
        /// The registered name must equal the wrapper's name (OnWarning) for XAML and bindings to
        /// resolve it. Registering the same name twice on this owner type throws during type
        /// initialization. The default is false.
        /// </summary>
        public static readonly DependencyProperty OnWarningProperty =
            DependencyProperty.Register("OnWarning",
            typeof(bool),
            typeof(ComboBox),
            new PropertyMetadata(false));

        /// <summary>
        /// WPF sets dependency properties from XAML, styles and bindings by calling SetValue
        /// directly and skipping this wrapper, so logic added to the getter or setter would not run
        /// in those cases; a property-changed callback in the metadata is the place for it.
        /// </summary>
        public bool OnWarning
        {
            get
            {
                // GetValue returns object; the unboxing cast holds because the registration fixes
                // the stored type to bool.
                return (bool)GetValue(OnWarningProperty);
            }
            set
            {
                SetValue(OnWarningProperty, value);
            }
        }

        /// <summary>
        /// Defaults to NaN rather than 0, meaning no explicit size; if bound to a
        /// FrameworkElement's Width, NaN behaves like Auto.
        /// </summary>
        public static readonly DependencyProperty BoxWidthProperty =
            DependencyProperty.Register("BoxWidth",
            typeof(double),
            typeof(ComboBox),
            new PropertyMetadata(Double.NaN));
        public double BoxWidth
        {
            get
            {
                return (double)GetValue(BoxWidthProperty);
            }
            set
            {
                SetValue(BoxWidthProperty, value);
            }
        }


        /// <summary>
        /// Uses the same NaN default as BoxWidth, for the vertical size.
        /// </summary>
        public static readonly DependencyProperty BoxHeightProperty =
            DependencyProperty.Register("BoxHeight",
            typeof(double),
            typeof(ComboBox),
            new PropertyMetadata(Double.NaN));
        public double BoxHeight
        {
            get
            {
                return (double)GetValue(BoxHeightProperty);
            }
            set
            {
                SetValue(BoxHeightProperty, value);
            }
        }


        /// <summary>
        /// Thickness is a struct, so the single default in the metadata is boxed once and each
        /// ComboBox reads a copy of it.
        /// </summary>
        public static readonly DependencyProperty PopupMarginProperty =
            DependencyProperty.Register("PopupMargin",
            typeof(Thickness),
            typeof(ComboBox),
            new PropertyMetadata(new Thickness(0)));
        public Thickness PopupMargin
        {
            get
            {
                return (Thickness)GetValue(PopupMarginProperty);
            }
            set
            {
                SetValue(PopupMarginProperty, value);
            }
        }


        /// <summary>
        /// The zero default gives no border width unless a style, binding or local value supplies
        /// one.
        /// </summary>
        public static readonly DependencyProperty PopupBorderThicknessProperty =
             DependencyProperty.Register("PopupBorderThickness",
             typeof(Thickness),
             typeof(ComboBox),
             new PropertyMetadata(new Thickness(0)));
        public Thickness PopupBorderThickness
        {
            get
            {
                return (Thickness)GetValue(PopupBorderThicknessProperty);
            }
            set
            {
                SetValue(PopupBorderThicknessProperty, value);
            }
        }

        /// <summary>
        /// The corner radius defaults to zero on all four corners.
        /// </summary>
        public static readonly DependencyProperty PopupCornerRadiusProperty =
            DependencyProperty.Register("PopupCornerRadius",
            typeof(CornerRadius),
            typeof(ComboBox),
            new PropertyMetadata(new CornerRadius(0)));
        public CornerRadius PopupCornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(PopupCornerRadiusProperty);
            }
            set
            {
                SetValue(PopupCornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Brushes.Black is a frozen, shared brush that cannot be modified, so one default instance
        /// serves every control.
        /// </summary>
        public static readonly DependencyProperty PopupBorderBrushProperty =
             DependencyProperty.Register("PopupBorderBrush",
             typeof(Brush),
             typeof(ComboBox),
             new PropertyMetadata(Brushes.Black));
        public Brush PopupBorderBrush
        {
            get
            {
                return (Brush)GetValue(PopupBorderBrushProperty);
            }
            set
            {
                SetValue(PopupBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Typed as string with no validation callback, so any text, including a misspelling, is
        /// stored as given. The default is "None".
        /// </summary>
        public static readonly DependencyProperty ArrowPlacementProperty =
            DependencyProperty.Register("ArrowPlacement",
            typeof(string),
            typeof(ComboBox),
            new PropertyMetadata("None"));
        public string ArrowPlacement
        {
            get
            {
                return (string)GetValue(ArrowPlacementProperty);
            }
            set
            {
                SetValue(ArrowPlacementProperty, value);
            }
        }

        /// <summary>
        /// The arrow size defaults to 15 in both dimensions. The d suffix matters: an int literal
        /// here would fail the registration's type check and throw.
        /// </summary>
        public static readonly DependencyProperty ArrowWidthProperty =
            DependencyProperty.Register("ArrowWidth",
            typeof(double),
            typeof(ComboBox),
            new PropertyMetadata(15d));
        public double ArrowWidth
        {
            get
            {
                return (double)GetValue(ArrowWidthProperty);
            }
            set
            {
                SetValue(ArrowWidthProperty, value);
            }
        }

        public static readonly DependencyProperty ArrowHeightProperty =
            DependencyProperty.Register("ArrowHeight",
            typeof(double),
            typeof(ComboBox),
            new PropertyMetadata(15d));
        public double ArrowHeight
        {
            get
            {
                return (double)GetValue(ArrowHeightProperty);
            }
            set
            {
                SetValue(ArrowHeightProperty, value);
            }
        }

        /// <summary>
        /// No metadata is passed, so the default is null for this Brush and for each later brush
        /// registered the same way, until a style, binding or local value sets it.
        /// </summary>
        public static readonly DependencyProperty ArrowBackgroundProperty =
           DependencyProperty.Register("ArrowBackground",
           typeof(Brush),
           typeof(ComboBox));
        public Brush ArrowBackground
        {
            get
            {
                return (Brush)GetValue(ArrowBackgroundProperty);
            }
            set
            {
                SetValue(ArrowBackgroundProperty, value);
            }
        }

        /// <summary>
        /// The mouse-over and pressed arrow brushes follow the same null-default pattern as
        /// ArrowBackground.
        /// </summary>
        public static readonly DependencyProperty ArrowMouseOverBackgroundProperty =
          DependencyProperty.Register("ArrowMouseOverBackground",
          typeof(Brush),
          typeof(ComboBox));
        public Brush ArrowMouseOverBackground
        {
            get
            {
                return (Brush)GetValue(ArrowMouseOverBackgroundProperty);
            }
            set
            {
                SetValue(ArrowMouseOverBackgroundProperty, value);
            }
        }

        public static readonly DependencyProperty ArrowPressedBackgroundProperty =
         DependencyProperty.Register("ArrowPressedBackground",
         typeof(Brush),
         typeof(ComboBox));
        public Brush ArrowPressedBackground
        {
            get
            {
                return (Brush)GetValue(ArrowPressedBackgroundProperty);
            }
            set
            {
                SetValue(ArrowPressedBackgroundProperty, value);
            }
        }


        /// <summary>
        /// The foreground brushes for the mouse-over, pressed and warning states all default to
        /// null.
        /// </summary>
        public static readonly DependencyProperty MouseOverForegroundProperty =
            DependencyProperty.Register("MouseOverForeground",
            typeof(Brush),
            typeof(ComboBox));

        public Brush MouseOverForeground
        {
            get
            {
                return (Brush)GetValue(MouseOverForegroundProperty);
            }
            set
            {
                SetValue(MouseOverForegroundProperty, value);
            }
        }

        public static readonly DependencyProperty PressedForegroundProperty =
            DependencyProperty.Register("PressedForeground",
            typeof(Brush),
            typeof(ComboBox));

        public Brush PressedForeground
        {
            get
            {
                return (Brush)GetValue(PressedForegroundProperty);
            }
            set
            {
                SetValue(PressedForegroundProperty, value);
            }
        }

        /// <summary>
        /// Paired with OnWarning by name only; nothing in this class links the flag to these
        /// warning brushes.
        /// </summary>
        public static readonly DependencyProperty WarningForegroundProperty =
            DependencyProperty.Register("WarningForeground",
            typeof(Brush),
            typeof(ComboBox));

        public Brush WarningForeground
        {
            get
            {
                return (Brush)GetValue(WarningForegroundProperty);
            }
            set
            {
                SetValue(WarningForegroundProperty, value);
            }
        }



        /// <summary>
        /// The background counterparts of the state foregrounds above also default to null.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty =
            DependencyProperty.Register("MouseOverBackground",
            typeof(Brush),
            typeof(ComboBox));

        public Brush MouseOverBackground
        {
            get
            {
                return (Brush)GetValue(MouseOverBackgroundProperty);
            }
            set
            {
                SetValue(MouseOverBackgroundProperty, value);
            }
        }

        public static readonly DependencyProperty PressedBackgroundProperty =
             DependencyProperty.Register("PressedBackground",
             typeof(Brush),
             typeof(ComboBox));

        public Brush PressedBackground
        {
            get
            {
                return (Brush)GetValue(PressedBackgroundProperty);
            }
            set
            {
                SetValue(PressedBackgroundProperty, value);
            }
        }

        public static readonly DependencyProperty WarningBackgroundProperty =
             DependencyProperty.Register("WarningBackground",
             typeof(Brush),
             typeof(ComboBox));

        public Brush WarningBackground
        {
            get
            {
                return (Brush)GetValue(WarningBackgroundProperty);
            }
            set
            {
                SetValue(WarningBackgroundProperty, value);
            }
        }
        #endregion
    }
}
