/*
 * Hosts a borderless TextBox inside a themed BackgroundPanel and adds placeholder ("stand-by")
 * text that appears in silver whenever the box is empty and AutoStandBy is on. TryStandBy shows
 * the placeholder on load, on leave, after Text is set and after Clear; entering or clicking the
 * box removes it. The suspentTextChangeEvent flag is raised around every internal write to
 * textBox1, so TextChangedEvent reports only user edits. While the placeholder is shown, Text
 * returns empty and TextLength returns 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using static AlriTia.Extra.MoreQuameLia;
using Diagnostic;
using System.ComponentModel;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls
{
  public partial class ExTextBox : UserControl
  {
    private string _standByText;
    /// <summary>
    /// Set only around writes made by this control itself; each writer must reset it afterwards, or
    /// user edits stop raising TextChangedEvent.
    /// </summary>
    private bool suspentTextChangeEvent = false;

    public ExTextBox( )
    {
      SetStyle( ControlStyles.SupportsTransparentBackColor, true );


      InitializeComponent();

      backgroundPanel3.Background = Theme.Backgrounds.Box;
      // The placeholder stays off until a caller enables it.
      AutoStandBy = false;

      textBox1.ScrollBars = ScrollBars.Vertical;

      textBox1.TextChanged += new EventHandler( textBox1_TextChanged );

      textBox1.MouseClick += new MouseEventHandler( textBox1_MouseClick );
    }

    public void SetBackground( Background background, Color innerColor )
    {
      backgroundPanel3.Background = background;
      textBox1.BackColor = innerColor;
    }

    public Background Background
    {
      get { return backgroundPanel3.Background; }
    }

    private void ExTextBox_Load( object sender, EventArgs e )
    {
      TryStandBy();
    }

    public string StandByText
    {
      get { return _standByText; }
      set
      {
        // TryStandBy returns early while IsStandBy is true, so the old placeholder is cleared and
        // the flag dropped first; TryStandBy can then display the new value.
        if ( this.IsStandBy )
        {
          suspentTextChangeEvent = true;
          _standByText = value;


          this.IsStandBy = false;
          textBox1.Text = null;

          TryStandBy();
          suspentTextChangeEvent = false;
        }
        else
        {
          _standByText = value;
        }
      }
    }

    /// <summary>
    /// If true a standbytext are displayed automatically
    /// when text are empty
    /// </summary>
    public bool AutoStandBy { get; set; }

    public override string Text
    {
      // Hides the placeholder so that callers never read it as user input.
      get { return IsStandBy ? String.Empty : textBox1.Text; }
      set
      {
        suspentTextChangeEvent = true;
        textBox1.Text = value;
        // Resetting IsStandBy lets TryStandBy run: with AutoStandBy on, setting Text = "" leaves
        // textBox1 showing StandByText in silver, while Text still returns empty.
        this.IsStandBy = false;

        TryStandBy();
        suspentTextChangeEvent = false;
      }
    }

    public bool IsStandBy { get; private set; }

    public void TryStandBy()
    {
      // Does nothing if the feature is off, the placeholder is already shown, or there is no
      // placeholder to show.
      if ( !AutoStandBy || IsStandBy || string.IsNullOrEmpty( StandByText ) )
        return;

      if ( string.IsNullOrEmpty( textBox1.Text ) )
      {
        suspentTextChangeEvent = true;
        textBox1.Text = StandByText;
        textBox1.ForeColor = Color.Silver;
        IsStandBy = true;
        suspentTextChangeEvent = false;
      }
      else
      {
        // Real text is drawn in black.
        textBox1.ForeColor = Color.Black;  
      }
    }

    private void textBox1_MouseClick( object sender, MouseEventArgs e )
    {
      // Removes the placeholder under the flag, so clearing it raises no TextChangedEvent.
      if ( IsStandBy )
      {
        textBox1.ForeColor = this.ForeColor;
        suspentTextChangeEvent = true;
        textBox1.Clear();
        IsStandBy = false;
        suspentTextChangeEvent = false;
      }
    }

    private void textBox1_Enter( object sender, EventArgs e )
    {
      if ( IsStandBy )
      {
        textBox1.ForeColor = this.ForeColor;
        suspentTextChangeEvent = true;
        textBox1.Clear();
        IsStandBy = false;
        suspentTextChangeEvent = false;
      }
    }

    private void textBox1_Leave( object sender, EventArgs e )
    {
      TryStandBy();
    }

    public bool Multiline
    {
      get { return textBox1.Multiline; }
      set { textBox1.Multiline = value; }
    }

    public bool ReadOnly
    {
      get { return textBox1.ReadOnly; }
      set { textBox1.ReadOnly = value; }
    }

    public event EventHandler TextChangedEvent;
    private void textBox1_TextChanged( object sender, EventArgs e )
    {
      // Drops changes made internally, such as showing or removing the placeholder.
      if ( suspentTextChangeEvent )
        return;

      InvokeTextChangedEvent( e );
    }
    private void InvokeTextChangedEvent( EventArgs e )
    {
      // The local copy keeps the null check and the call on the same delegate.
      EventHandler handler = TextChangedEvent;
      if ( handler != null )
        handler( this, e );
    }

    public int SelectionStart
    {
      get
      {
        return textBox1.SelectionStart;
      }
      set
      {
        textBox1.SelectionStart = value;
      }
    }

    public int SelectionLength
    {
      get
      {
        return textBox1.SelectionLength;
      }
      set
      {
        textBox1.SelectionLength = value;
      }
    }
    public string SelectedText
    {
      get
      {
        return textBox1.SelectedText;
      }
      set
      {
        textBox1.SelectedText = value;
      }
    }
    public int TextLength
    {
      get
      {
        // Reports 0 while the placeholder is shown, matching Text.
        return IsStandBy ? 0 : textBox1.TextLength;
      }
    }
    [Browsable( false )]
    public TextBox TextBox
    {
      get { return textBox1; }
    }

    /// <summary>
    /// Handlers attach straight to textBox1, so the sender they receive is the inner TextBox, not
    /// this control.
    /// </summary>
    public event KeyEventHandler KeyDown
    {
      add { textBox1.KeyDown += value; }
      remove { textBox1.KeyDown -= value; }
    }
    public event KeyEventHandler KeyUp
    {
      add { textBox1.KeyUp += value; }
      remove { textBox1.KeyUp -= value; }
    }

    public event EventHandler Click
    {
      add { textBox1.Click += value; }
      remove { textBox1.Click -= value; }
    }
    public event MouseEventHandler MouseClick
    {
      add { textBox1.MouseClick += value; }
      remove { textBox1.MouseClick -= value; }
    }

    public event EventHandler Enter
    {
      add { textBox1.Enter += value; }
      remove { textBox1.Enter -= value; }
    }

    /// <summary>
    /// Empties the box and, with AutoStandBy on, shows the placeholder again, without raising
    /// TextChangedEvent.
    /// </summary>
    public void Clear()
    {
      suspentTextChangeEvent = true;
      textBox1.Clear();
      IsStandBy = false;
      TryStandBy();
      suspentTextChangeEvent = false;
    }
  }
}
