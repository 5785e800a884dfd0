/*
 * Wraps a native drawing state in a Windows Forms control. Nearly every property and method reads
 * a field behind the pointer m_pMDraw or hands it to a Module1 function, and returns a fixed
 * fallback when the pointer is null. The window lifecycle overrides bind that state to the window
 * handle (vc and vd on creation, ahl and vd with null on destruction), reapply the stored border
 * style, and forward resize, focus and keyboard input to Module1. WndProc offers each message to
 * ut, ur and us before base handling, and PreProcessMessage resends arrow-key messages to the
 * window so they take that path. Picture properties cache values in the m_pPic fields in design
 * mode and otherwise go through LoadPicture, while the underscore callbacks raise the class's
 * events through the raise_ methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELRONEX.MetaDraw;

/// <summary>
/// The MetaDraw control
/// </summary>
[LicenseProvider(typeof(MetaDrawLicenseProvider))]
public partial class MetaDraw : Control, IEventSink, ISupportInitialize
{
    // Picture property values
    private MDPicture? m_pPicMain;
    /// <summary>
    /// Design-time cache for PictureImage, paired with m_pPicMain for Picture. The PictureImage
    /// getter returns it before it looks at the native imgpicture handle, and
    /// ShouldSerializePictureImage counts it as content unless its Type is None.
    /// </summary>
    private MDPicture? m_pPicImage;
    /// <summary>
    /// Receives BackPicture values only in design mode. Unlike the pattern and cursor caches, the
    /// BackPicture setter also passes the value to LoadPicture in that mode.
    /// </summary>
    private MDPicture? m_pPicBack;
    /// <summary>
    /// Receives FillPattern values in design mode, where the setter stores them here instead of
    /// calling LoadPicture. At run time the value goes to LoadPicture and this field keeps its old
    /// value.
    /// </summary>
    private MDPicture? m_pPicPattern;
    /// <summary>
    /// Receives MouseCursor values in design mode in the same way as m_pPicPattern. At run time the
    /// setter loads the picture and leaves this field as it was.
    /// </summary>
    private MDPicture? m_pPicCursor;
    // Events
    private EventHandler? _EventScroll;
    /// <summary>
    /// Each handler field backs one of the events declared at the end of the class. The event's add
    /// and remove accessors combine into it or remove from it, and the matching raise_ method reads
    /// it once into a local before invoking it.
    /// </summary>
    private ChangeEventHandler? _EventChange;
    private HitObjectEventHandler? _EventHitObject;
    private HitObjectEventHandler? _EventHitObjectDouble;
    private HotSpotEventHandler? _EventOnHotSpot;
    private ExportEventHandler? _EventExport;
    /// <summary>
    /// Backs the MouseWheel event declared below, which hides Control.MouseWheel. Handlers added
    /// through a MetaDraw reference land here and run only when raise_MouseWheel is called.
    /// </summary>
    private MouseEventHandler? _EventMouseWheel;
    // property variables
    private BorderStyle m_mBorderStyle = BorderStyle.Fixed3D;

    /// <summary>
    /// Pointer to the native drawing state. While it is null, every member below that uses it skips
    /// the native work: getters return a fixed fallback and setters do nothing. Many calls cast it
    /// to TMetaDraw* first, so the same address is used as both pointer types.
    /// </summary>
    private unsafe CMDrawWrapper* m_pMDraw;

    /// <summary>
    /// Gives the native side first refusal on every window message. WParam and LParam are taken as
    /// 32-bit values, split into 16-bit words and offered to ut, then ur, then us. The first of
    /// these to return true ends handling here, and base processing runs only when none claims the
    /// message or no native object exists.
    /// </summary>
    protected override unsafe void WndProc(ref Message msg)
    {
        if (m_pMDraw != null)
        {
            // wparam is unsigned, so the right shift below brings in zeros. For wparam 0x00050003
            // the low word is 3 and wparam >> 16 gives 5.
            uint wparam;
            var msgId = msg.Msg;
            wparam = (uint)msg.WParam.ToInt32();
            var lparam = msg.LParam.ToInt32();
            // Only the low 16 bits of lparam reach ut: lparam 0x00120034 arrives as 0x0034. When
            // ut declines, the chained condition tries ur with the low and high words of wparam,
            // then us with the full wparam, and stops at the first that returns true.
            if (Module1.ut(m_pMDraw, msgId, (ushort)lparam))
            {
                // A message claimed by ut is answered with 1 in msg.Result. A message claimed by
                // ur or us returns with Result unchanged. In both cases base.WndProc is skipped,
                // so Control's default handling of that message does not run.
                msg.Result = new IntPtr(1);
                return;
            }
            else if (Module1.ur(m_pMDraw, msgId, (ushort)wparam, (ushort)(wparam >> 16)) || Module1.us(m_pMDraw, msgId, wparam)) return;
        }

        // Reached when m_pMDraw is null, or when ut, ur and us all return false.
        base.WndProc(ref msg);
    }

    /// <summary>
    /// Left empty with no base call, so Control does not paint the background before a paint
    /// message is processed.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    /// <summary>
    /// Binds the native state to the new window once it exists. base runs first so that Handle is
    /// valid, vc then receives the handle as a 32-bit integer, the stored border style is
    /// reapplied, and vd receives this control. OnHandleDestroyed undoes the last step by giving vd
    /// null.
    /// </summary>
    unsafe protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        if (m_pMDraw != null)
        {
            var hwnd = Handle;
            // Handle is passed as an int, so vc sees the window handle as a 32-bit value.
            Module1.vc(m_pMDraw, hwnd.ToInt32());
            // Assigning the property to itself reruns the setter after vc. The setter then applies
            // the value held in m_mBorderStyle to the window styles, read through pDraw->hwnd.
            this.BorderStyle = m_mBorderStyle;
            // vd is given this control only after the handle and border style are in place;
            // OnHandleDestroyed passes null to the same call.
            Module1.vd(m_pMDraw, this);
        }
    }

    /// <summary>
    /// Releases the native binding before Control tears down its handle. ahl runs first, then vd is
    /// given null in place of this control, and only then does base.OnHandleDestroyed run. m_pMDraw
    /// itself is not cleared, so later property calls still reach the native state.
    /// </summary>
    unsafe protected override void OnHandleDestroyed(EventArgs e)
    {
        var pMDraw = m_pMDraw;
        if (pMDraw != null)
        {
            Module1.ahl((TMetaDraw*)pMDraw);
            Module1.vd(m_pMDraw, null);
        }
        // base runs last, so the window handle still exists while ahl and vd run.
        base.OnHandleDestroyed(e);
    }

    /// <summary>
    /// Tells the native state about size changes through aho, after Control's own handling.
    /// Control.OnSizeChanged also calls OnResize, so one size change reaches aho from both this
    /// override and OnSizeChanged. aho therefore runs twice in a row for a single change.
    /// </summary>
    unsafe protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        var pMDraw = m_pMDraw;
        if (pMDraw != null)
        {
            Module1.aho((TMetaDraw*)pMDraw);
        }
    }

    /// <summary>
    /// Calls aho after base. Because base.OnSizeChanged itself invokes OnResize, aho has already
    /// run once by the time the call below is reached.
    /// </summary>
    unsafe protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        var pMDraw = m_pMDraw;
        if (pMDraw != null)
        {
            Module1.aho((TMetaDraw*)pMDraw);
        }
    }

    /// <summary>
    /// Calls ahn after base, so GotFocus subscribers are notified before the native state is.
    /// </summary>
    unsafe protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        var pMDraw = m_pMDraw;
        if (pMDraw != null)
        {
            Module1.ahn((TMetaDraw*)pMDraw);
        }
    }

    /// <summary>
    /// Empty with no base call, so a change to Control.Cursor does not raise CursorChanged through
    /// this method. The pointer settings this control exposes are MousePointer and MouseCursor.
    /// </summary>
    protected override void OnCursorChanged(EventArgs e)
    {
    }

    /// <summary>
    /// Passes the key code, a literal 1 and the Keys modifier bits to ahb, then lets base raise
    /// KeyDown. e.Handled is not checked first, so the native side sees every key that reaches this
    /// override before any subscriber does.
    /// </summary>
    unsafe protected override void OnKeyDown(KeyEventArgs e)
    {
        if (m_pMDraw != null)
        {
            // KeyValue and Modifiers are cast to uint; Modifiers keeps the Shift, Control and Alt
            // bits in their Keys positions.
            Module1.ahb((TMetaDraw*)m_pMDraw, (uint)e.KeyValue, 1, (uint)e.Modifiers);
        }
        base.OnKeyDown(e);
    }

    /// <summary>
    /// Mirror of OnKeyDown for key release. It uses aha with the same argument layout.
    /// </summary>
    unsafe protected override void OnKeyUp(KeyEventArgs e)
    {
        if (m_pMDraw != null)
        {
            Module1.aha((TMetaDraw*)m_pMDraw, (uint)e.KeyValue, 1, (uint)e.Modifiers);
        }
        base.OnKeyUp(e);
    }

    unsafe protected override void OnKeyPress(KeyPressEventArgs e)
    {
        if (m_pMDraw != null)
        {
            // Passes the typed character rather than a key code. The modifier state comes from
            // Module1.GetMouseKeysState because KeyPressEventArgs carries no modifiers.
            Module1.agz((TMetaDraw*)m_pMDraw, e.KeyChar, 1, Module1.GetMouseKeysState());
        }
        base.OnKeyPress(e);
    }

    /// <summary>
    /// Does nothing when initialization starts. The work happens in EndInit, which
    /// ISupportInitialize callers invoke after the batch of property assignments.
    /// </summary>
    virtual public void BeginInit()
    {
    }

    /// <summary>
    ///     Finishes initialization of control
    /// </summary>
    virtual public unsafe void EndInit()
    {
        // abg runs only when the native ObjectData field is 0, and is skipped entirely when the
        // pointer is null. A repeated EndInit call after ObjectData has become nonzero does
        // nothing.
        var pDraw = m_pMDraw;
        if (pDraw != null && pDraw->ObjectData == 0)
        {
            Module1.abg((TMetaDraw*)pDraw);
        }
    }

    /// <summary>
    /// Catches arrow keys before WinForms preprocessing can treat them as focus-navigation keys. A
    /// WM_KEYDOWN or WM_KEYUP for one of the four arrow virtual keys is sent straight back to the
    /// control's window. Returning true marks the message as handled, so normal dispatch does not
    /// deliver it a second time.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    public override unsafe bool PreProcessMessage(ref Message msg)
    {
        if (m_pMDraw != null)
        {
            var msgId = (uint)msg.Msg;
            // Only key-down and key-up messages are inspected. Character messages and system-key
            // messages pass through to base unchanged.
            if (msgId == 0x100/*WM_KEYDOWN*/ || msgId == 0x101/*WM_KEYUP*/)
            {
                uint key;
                key = (uint)msg.WParam.ToInt32();
                // The virtual-key code is the whole WParam, so arrows are matched by value: 37
                // left, 38 up, 39 right, 40 down.
                if (key == 38/*VK_UP*/ || key == 40/*VK_DOWN*/ || key == 37/*VK_LEFT*/ || key == 39/*VK_RIGHT*/)
                {
                    var lParam = msg.LParam.ToInt32();
                    var hwnd = msg.HWnd.ToInt32();
                    // SendMessageW is synchronous, so the message runs through WndProc and the ut,
                    // ur, us chain before this method returns. wParam and lParam are passed on
                    // unchanged.
                    Module1.SendMessageW(hwnd, msgId, key, lParam);
                    return true;
                }
            }
        }
        // Every other message, and every message when m_pMDraw is null, takes the normal
        // preprocessing path.
        return base.PreProcessMessage(ref msg);
    }

    /// <summary>
    /// The only property whose value is also kept on the managed side. The setter always records it
    /// in m_mBorderStyle, and with native state it also rewrites the Win32 style bits on
    /// pDraw-&gt;hwnd. FixedSingle sets WS_BORDER and removes the client edge, Fixed3D sets
    /// WS_EX_CLIENTEDGE and removes WS_BORDER, and any other value removes both.
    /// </summary>
    [MDSerializable, Category("Appearance"), Description("Determines control's window border style"), DefaultValue(typeof(BorderStyle), "Fixed3D")]
    public unsafe BorderStyle BorderStyle
    {
        get
        {
            return m_mBorderStyle;
        }
        set
        {
            // Stored before the null check, so the value survives until OnHandleCreated reapplies
            // it even if no native object exists yet.
            m_mBorderStyle = value;
            uint dwStyle;
            uint dwExStyle;
            HWND__* hwnd;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                hwnd = pDraw->hwnd;
                // Both style words are read fresh from the window, so the OR and AND masks below
                // leave unrelated bits as they were.
                dwStyle = (uint)Module1.GetWindowLongW(hwnd, -16/*GWL_STYLE*/);
                dwExStyle = (uint)Module1.GetWindowLongW(hwnd, -20/*GWL_EXSTYLE*/);
                switch (value)
                {
                    // Single line border: the plain border bit is set and the sunken client edge
                    // is removed, so only one frame shows.
                    case BorderStyle.FixedSingle:
                        {
                            dwStyle |= 0x800000;
                            dwExStyle &= 0xfffffdff/*~WS_EX_CLIENTEDGE*/;
                            break;
                        }
                    // Sunken look: WS_BORDER is removed and the client edge is added, so the two
                    // frames never appear together.
                    case BorderStyle.Fixed3D:
                        {
                            dwStyle &= 0xff7fffff/*~WS_BORDER*/;
                            dwExStyle |= 0x200;
                            break;
                        }
                    // None, and any value outside the two named cases, clears both bits and leaves
                    // the window without a frame.
                    default:
                        {
                            dwStyle &= 0xff7fffff/*~WS_BORDER*/;
                            dwExStyle &= 0xfffffdff/*~WS_EX_CLIENTEDGE*/;
                            break;
                        }
                }
                // Both words are written back before SetWindowPos, which needs the final styles in
                // place when it recomputes the frame.
                Module1.SetWindowLongW(hwnd, -16/*GWL_STYLE*/, (int)dwStyle);
                Module1.SetWindowLongW(hwnd, -20/*GWL_EXSTYLE*/, (int)dwExStyle);
                // Changing style bits does not redraw the non-client frame by itself.
                // SWP_FRAMECHANGED makes Windows recompute it, while NOMOVE, NOSIZE, NOZORDER and
                // NOACTIVATE keep position, size, order and activation. That is why all the
                // coordinates are zero.
                Module1.SetWindowPos(hwnd, 0, 0, 0, 0, 0, 0x137/*SWP_NOCOPYBITS | SWP_FRAMECHANGED | SWP_NOACTIVATE | SWP_NOZORDER | SWP_NOMOVE | SWP_NOSIZE*/);
            }
        }
    }

    /// <summary>
    /// Reports the inverse of bit 0 of drawflags: the control repaints when that bit is clear. The
    /// setter does not write drawflags directly; it hands 1 or 0 to afr.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Appearance"), Description("Determines whether or not to repaint picture after any changes")]
    public unsafe bool Redraw
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            var pDraw = m_pMDraw;
            int redraw;
            if (pDraw != null)
            {
                // Worked values: drawflags 0 gives ~0 & 1 = 1, so true. drawflags 1 gives 0, so
                // false. drawflags 2 gives ~2 & 1 = 1, so true, because only bit 0 matters.
                redraw = ~pDraw->drawflags & 0x1;
            }
            else
            {
                // Without native state Redraw reads as false.
                redraw = 0;
            }
            return redraw != 0;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afr((TMetaDraw*)pDraw, value ? 0x1 : 0);
            }
        }
    }

    /// <summary>
    /// Stored as a plain int in the draw field with no follow-up call. The getter casts it back
    /// without a range check, so an integer outside the RepaintType members comes back as an
    /// unnamed enum value.
    /// </summary>
    [MDSerializable, Category("Appearance"), Description("Determines the painting method for the picture"), DefaultValue(typeof(RepaintType), "Buffered")]
    public unsafe RepaintType Repaint
    {
        get
        {
            var pDraw = m_pMDraw;
            RepaintType repaintType;
            if (pDraw != null)
            {
                repaintType = (RepaintType)(pDraw->draw);
            }
            else
            {
                // The null fallback is Normal, separate from the Buffered value named in
                // DefaultValue.
                repaintType = RepaintType.Normal;
            }
            return repaintType;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->draw = (int)value;
            }
        }
    }

    /// <summary>
    /// Unlike Repaint, writing drawopen is followed by agt(pDraw, 10, 0). The same call follows the
    /// field writes in ShowInvisible, PictureOptions, EditFlags, ScrollBars, GridShow, GridStyle,
    /// GridColor, GridWidth and GridHeight, and no other setter in the class.
    /// </summary>
    [MDSerializable, Category("Appearance"), Description("Determines which part of the picture will be re-painted."), DefaultValue(typeof(OpenDrawStyle), "Full")]
    public unsafe OpenDrawStyle OpenDraw
    {
        get
        {
            var pDraw = m_pMDraw;
            OpenDrawStyle drawStyle;
            if (pDraw != null)
            {
                drawStyle = (OpenDrawStyle)(pDraw->drawopen);
            }
            else
            {
                drawStyle = OpenDrawStyle.Full;
            }
            return drawStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->drawopen = (int)value;
                // agt runs after the field is updated, so it sees the new drawopen value.
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// Any nonzero showhidden reads as true. The setter always writes exactly 1 or 0 and then calls
    /// agt, as OpenDraw does.
    /// </summary>
    [MDSerializable, Category("Appearance"), Description("Determines whether to show invisible objects"), DefaultValue(typeof(bool), "False")]
    public unsafe bool ShowInvisible
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool showInvisible;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->showhidden == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                showInvisible = nonZero != 0;
            }
            else
            {
                showInvisible = false;
            }
            return showInvisible;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->showhidden = value ? 1 : 0;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// The getter returns a fixed number and never reads native state. The setter ignores the
    /// assigned value and calls ve, the same call ShowAboutBox makes, so assigning any number
    /// through the property grid's editor triggers it.
    /// </summary>
    [Editor(typeof(AboutPropEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(AboutPropConverter))]
    [Description("Returns version information about the MetaDraw control"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe int About
    {
        get
        {
            return 20018;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                // The incoming value is not stored anywhere, so reading About after a set still
                // gives the fixed number.
                Module1.ve(pDraw);
            }
        }
    }

    /// <summary>
    /// Hidden from the property browser. The getter's null fallback is Pixels, separate from the
    /// Twips named in DefaultValue. The setter stores the raw integer in scale_units with no
    /// follow-up call.
    /// </summary>
    [Description("Determines measurement units for control's properties"), DefaultValue(typeof(ScaleUnits), "Twips"), Browsable(false)]
    public unsafe ScaleUnits ScaleUnits
    {
        get
        {
            var pDraw = m_pMDraw;
            ScaleUnits scaleUnits;
            if (pDraw != null)
            {
                scaleUnits = (ScaleUnits)(pDraw->scale_units);
            }
            else
            {
                scaleUnits = ScaleUnits.Pixels;
            }
            return scaleUnits;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->scale_units = (int)value;
            }
        }
    }

    /// <summary>
    /// Both client-size properties call the parameterised accessors with ClientFlags.Default.
    /// Callers that need other flags use get_ClientWidth or get_ClientHeight directly.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Return the width of control's visible area")]
    public float ClientWidth
    {
        get
        {
            return get_ClientWidth(ClientFlags.Default);
        }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Return the height of control's visible area")]
    public float ClientHeight
    {
        get
        {
            return get_ClientHeight(ClientFlags.Default);
        }
    }

    /// <summary>
    /// Reads mousecursor straight from the native field but writes through afw. Whatever afw stores
    /// is what the next read returns.
    /// </summary>
    [MDSerializable, Description("Determines the type of mouse pointer, which will be used inside the control"), DefaultValue(typeof(MousePointer), "Default")]
    public unsafe MousePointer MousePointer
    {
        get
        {
            var pDraw = m_pMDraw;
            MousePointer mousePointer;
            if (pDraw != null)
            {
                mousePointer = (MousePointer)(pDraw->mousecursor);
            }
            else
            {
                mousePointer = MousePointer.Default;
            }
            return mousePointer;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afw((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// Same split as MousePointer: autoscale is read directly from the field and set through afv.
    /// </summary>
    [MDSerializable, Description("Determines whether the picture image is automatically scaled to fit in the display window"), DefaultValue(typeof(AutoScaleMode), "User")]
    public unsafe AutoScaleMode AutoScale
    {
        get
        {
            var pDraw = m_pMDraw;
            AutoScaleMode autoScaleMode;
            if (pDraw != null)
            {
                autoScaleMode = (AutoScaleMode)(pDraw->autoscale);
            }
            else
            {
                autoScaleMode = AutoScaleMode.User;
            }
            return autoScaleMode;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afv((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// zoomcenter is written directly with no follow-up call. Any nonzero value reads as true.
    /// </summary>
    [MDSerializable, Description("Determines whether the picture image is automatically centered while zooming"), DefaultValue(typeof(bool), "False")]
    public unsafe bool ZoomCentering
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool zoomCentering;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->zoomcenter == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                zoomCentering = nonZero != 0;
            }
            else
            {
                zoomCentering = false;
            }
            return zoomCentering;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->zoomcenter = value ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Both directions go through Module1, afu to read and aft to write. With no native object the
    /// factor reads as 0, so code that divides by it needs its own guard for that case.
    /// </summary>
    [Description("Determines the picture zoom factor"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe float ZoomFactor
    {
        get
        {
            float zoomFactor;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                zoomFactor = Module1.afu((TMetaDraw*)pDraw);
            }
            else
            {
                zoomFactor = 0;
            }
            return zoomFactor;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aft((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Read from the hotspot field and written through afs, which receives 1 or 0.
    /// </summary>
    [MDSerializable, Description("Determines whether MetaDraw handles hotspot objects"), DefaultValue(typeof(bool), "False")]
    public unsafe bool HotSpots
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool hotSpots;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->hotspot == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                hotSpots = nonZero != 0;
            }
            else
            {
                hotSpots = false;
            }
            return hotSpots;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afs((TMetaDraw*)pDraw, value ? 0x1 : 0);
            }
        }
    }

    /// <summary>
    /// Raw int round trip through modflags. Combined flag values pass through unchanged.
    /// </summary>
    [MDSerializable, Description("Determines the control modification flags"), DefaultValue(typeof(ModificationFlags), "Default")]
    public unsafe ModificationFlags Modifications
    {
        get
        {
            var pDraw = m_pMDraw;
            ModificationFlags modifications;
            if (pDraw != null)
            {
                modifications = (ModificationFlags)(pDraw->modflags);
            }
            else
            {
                modifications = ModificationFlags.Default;
            }
            return modifications;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->modflags = (int)value;
            }
        }
    }

    /// <summary>
    /// Reads as true when no native object exists. This and ScrollCheck are the only boolean
    /// properties in the class whose null fallback is true.
    /// </summary>
    [MDSerializable, Description("Whether or not to show unsupported OS warning"), DefaultValue(typeof(bool), "True")]
    public unsafe bool WarningForUnsupportedOperatingSystem
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool showWarning;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->warnsys == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                showWarning = nonZero != 0;
            }
            else
            {
                showWarning = true;
            }
            return showWarning;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->warnsys = value ? 0x1 : 0;
            }
        }
    }

    /// <summary>
    /// Raw int round trip through picxtype. The null fallback is PictureType.Default.
    /// </summary>
    [MDSerializable, Description("Determines the type of picture to export"), DefaultValue(typeof(PictureType), "MetaDraw"), Category("Pictures")]
    public unsafe PictureType PictureType
    {
        get
        {
            var pDraw = m_pMDraw;
            PictureType pictureType;
            if (pDraw != null)
            {
                pictureType = (PictureType)(pDraw->picxtype);
            }
            else
            {
                pictureType = PictureType.Default;
            }
            return pictureType;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->picxtype = (int)value;
            }
        }
    }

    /// <summary>
    /// Any nonzero imgchg reads as true, and the setter writes 1 or 0 directly, so callers can
    /// reset the flag themselves.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Pictures"), Description("Determines whether the main type was change")]
    public unsafe bool PictureChanged
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool pictureChanged;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->imgchg == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                pictureChanged = nonZero != 0;
            }
            else
            {
                pictureChanged = false;
            }
            return pictureChanged;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->imgchg = (value ? 0x1 : 0);
            }
        }
    }

    /// <summary>
    /// Offsets and sizes pass through a conversion pair on each axis. X values go through to when
    /// written and tp when read; Y values use tq and tr. agw takes the converted value plus an
    /// index: 0 for X offset, 1 for Y offset, 2 for X size and 3 for Y size.
    /// </summary>
    [Category("Pictures"), Description("Determines the X-offset of the main picture in the visible area"), DefaultValue(typeof(float), "0"), MDSerializable]
    public unsafe float PicXOfs
    {
        get
        {
            float picXOfs;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                // agk supplies the stored X offset, which tp then converts. tp receives m_pMDraw
                // uncast, while agk receives the TMetaDraw cast of the same pointer.
                picXOfs = Module1.tp(m_pMDraw, Module1.agk((TMetaDraw*)pDraw));
            }
            else
            {
                picXOfs = 0;
            }
            return picXOfs;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var offset = Module1.to(pDraw, value);
                Module1.agw((TMetaDraw*)m_pMDraw, offset, 0);
            }
        }
    }

    /// <summary>
    /// Index 1 of agw. agj supplies the stored Y offset, which is converted with tr on reads;
    /// writes convert with tq.
    /// </summary>
    [Category("Pictures"), Description("Determines the Y-offset of the main picture in the visible area"), DefaultValue(typeof(float), "0"), MDSerializable]
    public unsafe float PicYOfs
    {
        get
        {
            float picYOfs;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                picYOfs = Module1.tr(m_pMDraw, Module1.agj((TMetaDraw*)pDraw));
            }
            else
            {
                picYOfs = 0;
            }
            return picYOfs;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var offset = Module1.tq(pDraw, value);
                Module1.agw((TMetaDraw*)m_pMDraw, offset, 1);
            }
        }
    }

    /// <summary>
    /// Index 2 of agw, read back through agi and tp.
    /// </summary>
    [MDSerializable, Description("Determines he visible width of the picture"), DefaultValue(typeof(float), "5760"), Category("Pictures")]
    public unsafe float PicXSize
    {
        get
        {
            float picXSize;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                picXSize = Module1.tp(m_pMDraw, Module1.agi((TMetaDraw*)pDraw));
            }
            else
            {
                picXSize = 0;
            }
            return picXSize;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var size = Module1.to(pDraw, value);
                Module1.agw((TMetaDraw*)m_pMDraw, size, 2);
            }
        }
    }

    /// <summary>
    /// Index 3 of agw, read back through agh and tr.
    /// </summary>
    [MDSerializable, Description("Determines the visible height of the picture"), DefaultValue(typeof(float), "5760"), Category("Pictures")]
    public unsafe float PicYSize
    {
        get
        {
            float picYSize;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                picYSize = Module1.tr(m_pMDraw, Module1.agh((TMetaDraw*)pDraw));
            }
            else
            {
                picYSize = 0;
            }
            return picYSize;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var size = Module1.tq(pDraw, value);
                Module1.agw((TMetaDraw*)m_pMDraw, size, 3);
            }
        }
    }

    /// <summary>
    /// The logical rectangle is kept as integers and passes through agu with no unit conversion.
    /// Indexes 0 to 3 select left, top, width and height, and each getter has its own read call:
    /// agg, agf, age, agd.
    /// </summary>
    [Category("Pictures"), Description("Determines left picture offset in a logical coordinate system"), DefaultValue(0)]
    public unsafe int PicLeft
    {
        get
        {
            var pDraw = m_pMDraw;
            int picLeft;
            if (pDraw != null)
            {
                picLeft = Module1.agg((TMetaDraw*)pDraw);
            }
            else
            {
                picLeft = 0;
            }
            return picLeft;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agu((TMetaDraw*)pDraw, value, 0);
            }
        }
    }

    /// <summary>
    /// Index 1 of agu, read back through agf.
    /// </summary>
    [Category("Pictures"), Description("Determines top picture offset in a logical coordinate system"), DefaultValue(0)]
    public unsafe int PicTop
    {
        get
        {
            var pDraw = m_pMDraw;
            int picTop;
            if (pDraw != null)
            {
                picTop = Module1.agf((TMetaDraw*)pDraw);
            }
            else
            {
                picTop = 0;
            }
            return picTop;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agu((TMetaDraw*)pDraw, value, 1);
            }
        }
    }

    /// <summary>
    /// Index 2 of agu. DefaultValue is 1000, but the null fallback is 0.
    /// </summary>
    [Category("Pictures"), Description("Determines the picture XSize in a logical coordinate system"), DefaultValue(1000)]
    public unsafe int PicWidth
    {
        get
        {
            var pDraw = m_pMDraw;
            int picWidth;
            if (pDraw != null)
            {
                picWidth = Module1.age((TMetaDraw*)pDraw);
            }
            else
            {
                picWidth = 0;
            }
            return picWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agu((TMetaDraw*)pDraw, value, 2);
            }
        }
    }

    /// <summary>
    /// Index 3 of agu, read back through agd.
    /// </summary>
    [Category("Pictures"), Description("Determines the picture YSize in a logical coordinate system"), DefaultValue(1000)]
    public unsafe int PicHeight
    {
        get
        {
            var pDraw = m_pMDraw;
            int picHeight;
            if (pDraw != null)
            {
                picHeight = Module1.agd((TMetaDraw*)pDraw);
            }
            else
            {
                picHeight = 0;
            }
            return picHeight;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agu((TMetaDraw*)pDraw, value, 3);
            }
        }
    }

    /// <summary>
    /// Physical size goes through agv rather than agw, with index 0 for width and 1 for height. It
    /// uses the same X and Y conversion pairs as the Pic offsets.
    /// </summary>
    [Category("Pictures"), Description("Determines the physical width of the picture"), DefaultValue(typeof(float), "5760")]
    public unsafe float OrigWidth
    {
        get
        {
            float origWidth;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                origWidth = Module1.tp(m_pMDraw, Module1.agc((TMetaDraw*)pDraw));
            }
            else
            {
                origWidth = 0;
            }
            return origWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var width = Module1.to(pDraw, value);
                Module1.agv((TMetaDraw*)m_pMDraw, width, 0);
            }
        }
    }

    /// <summary>
    /// Index 1 of agv, read through agb and converted with tr.
    /// </summary>
    [Category("Pictures"), Description("Determines the physical height of the picture"), DefaultValue(typeof(float), "5760")]
    public unsafe float OrigHeight
    {
        get
        {
            float origHeight;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                origHeight = Module1.tr(m_pMDraw, Module1.agb((TMetaDraw*)pDraw));
            }
            else
            {
                origHeight = 0;
            }
            return origHeight;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var height = Module1.tq(pDraw, value);
                Module1.agv((TMetaDraw*)m_pMDraw, height, 1);
            }
        }
    }

    /// <summary>
    /// Raw flag word in picxflags, followed by the agt call. The null fallback has no flags set,
    /// while DefaultValue names InvertDXF.
    /// </summary>
    [MDSerializable, Description("Specifies some additional flags for picture manipulating"), DefaultValue(typeof(PictureFlags), "InvertDXF"), Category("Pictures")]
    public unsafe PictureFlags PictureOptions
    {
        get
        {
            var pDraw = m_pMDraw;
            PictureFlags pictureFlags;
            if (pDraw != null)
            {
                pictureFlags = (PictureFlags)(pDraw->picxflags);
            }
            else
            {
                pictureFlags = 0;
            }
            return pictureFlags;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->picxflags = (int)value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// The stored picback value is passed through th to produce the returned Color. The setter
    /// passes the Color through ti before aga receives it. With no native object the getter returns
    /// Black, regardless of the Window default.
    /// </summary>
    [MDSerializable, Description("Determines the main picture background color"), DefaultValue(typeof(System.Drawing.Color), "Window"), Category("Background")]
    public unsafe System.Drawing.Color PicBackColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color picBackColor;
            if (pDraw != null)
            {
                picBackColor = Module1.th((uint)(pDraw->picback));
            }
            else
            {
                picBackColor = System.Drawing.Color.Black;
            }
            return picBackColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.aga((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Reads the pentop field through th and writes through ti and afz. Like the other color
    /// getters, it returns Black without native state.
    /// </summary>
    [MDSerializable, Description("Determines the color of the border around the main picture"), DefaultValue(typeof(System.Drawing.Color), "ActiveBorder"), Category("Background")]
    public unsafe System.Drawing.Color PicBorderColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color picBorderColor;
            if (pDraw != null)
            {
                picBorderColor = Module1.th((uint)(pDraw->pentop));
            }
            else
            {
                picBorderColor = System.Drawing.Color.Black;
            }
            return picBorderColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.afz((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Both directions go through Module1 (aeh and aeg) instead of a field. The int result is cast
    /// straight to GradientStyle.
    /// </summary>
    [Category("Background"), Description("Determines the background gradient style"), DefaultValue(typeof(GradientStyle), "None"), MDSerializable]
    public unsafe GradientStyle GradientStyle
    {
        get
        {
            GradientStyle gradientStyle;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                gradientStyle = (GradientStyle)Module1.aeh((TMetaDraw*)pDraw);
            }
            else
            {
                gradientStyle = GradientStyle.None;
            }
            return gradientStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aeg((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// Read through aef and written through aee. The result is cast to BackPictureAlignments
    /// without a range check.
    /// </summary>
    [MDSerializable, Category("Background"), Description("Determines the background image alignment"), DefaultValue(typeof(BackPictureAlignments), "LeftTop")]
    public unsafe BackPictureAlignments BackPictureAlignment
    {
        get
        {
            BackPictureAlignments backPictureAlignment;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                backPictureAlignment = (BackPictureAlignments)Module1.aef((TMetaDraw*)pDraw);
            }
            else
            {
                backPictureAlignment = BackPictureAlignments.LeftTop;
            }
            return backPictureAlignment;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aee((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// Reads editflags directly but changes the mode through agl rather than by writing the field.
    /// </summary>
    [MDSerializable, Category("Editing"), Description("Gets/Changes current edit mode"), DefaultValue(typeof(EditMode), "View")]
    public unsafe EditMode EditMode
    {
        get
        {
            var pDraw = m_pMDraw;
            EditMode editMode;
            if (pDraw != null)
            {
                editMode = (EditMode)(pDraw->editflags);
            }
            else
            {
                editMode = WELRONEX.MetaDraw.EditMode.View;
            }
            return editMode;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agl((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// ptractive is a 16-bit field. The setter casts to short, so out-of-range values wrap: 70000
    /// becomes 70000 - 65536 = 4464. The getter widens the stored value back to int.
    /// </summary>
    [Category("Editing"), Description("Determines the mouse sensitivity when it is clicked upon the object"), DefaultValue(3), MDSerializable]
    public unsafe int HitSensitivity
    {
        get
        {
            var pDraw = m_pMDraw;
            int hitSensitivity;
            if (pDraw != null)
            {
                hitSensitivity = pDraw->ptractive;
            }
            else
            {
                hitSensitivity = 0;
            }
            return hitSensitivity;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->ptractive = (short)value;
            }
        }
    }

    /// <summary>
    /// Read through afy and written through afx. The null fallback is 0, while the default is 6.
    /// </summary>
    [MDSerializable, Description("Determines the size of selection markers (in points)"), DefaultValue(typeof(float), "6"), Category("Editing")]
    public unsafe float MarkerSize
    {
        get
        {
            float markerSize;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                markerSize = Module1.afy((TMetaDraw*)pDraw);
            }
            else
            {
                markerSize = 0;
            }
            return markerSize;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afx((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Returns Black for every marker type without consulting native state.
    /// </summary>
    public System.Drawing.Color get_MarkerColor(MarkerType marker)
    {
        return System.Drawing.Color.Black;
    }

    /// <summary>
    /// Accepts and discards both arguments, so a marker color set here is not kept.
    /// </summary>
    public void set_MarkerColor(MarkerType marker, System.Drawing.Color col)
    {
    }

    /// <summary>
    /// editmask is written directly and followed by the agt call. With no native object the getter
    /// reports None, separate from the All default.
    /// </summary>
    [MDSerializable, Description("Determines mouse actions which are enabled in editing mode"), DefaultValue(typeof(EditFlags), "All"), Category("Editing")]
    public unsafe EditFlags EditFlags
    {
        get
        {
            var pDraw = m_pMDraw;
            EditFlags editFlags;
            if (pDraw != null)
            {
                editFlags = (EditFlags)(pDraw->editmask);
            }
            else
            {
                editFlags = EditFlags.None;
            }
            return editFlags;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->editmask = (int)value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// Raw int round trip through eventmask with no follow-up call. The null fallback is None.
    /// </summary>
    [MDSerializable, Category("Editing"), Description("Determines which events can be triggered"), DefaultValue(typeof(EventMasks), "All")]
    public unsafe EventMasks EventMask
    {
        get
        {
            var pDraw = m_pMDraw;
            EventMasks eventMask;
            if (pDraw != null)
            {
                eventMask = (EventMasks)(pDraw->eventmask);
            }
            else
            {
                eventMask = EventMasks.None;
            }
            return eventMask;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->eventmask = (int)value;
            }
        }
    }

    /// <summary>
    /// Raw int round trip through dragscroll. The null fallback is None rather than RightMiddle.
    /// </summary>
    [MDSerializable, Description("Determines whether to allow the user to drag (scroll) the picture using the mouse"), DefaultValue(typeof(ScrollType), "RightMiddle"), Category("Scrolling")]
    public unsafe ScrollType ScrollMouse
    {
        get
        {
            var pDraw = m_pMDraw;
            ScrollType scrollMouse;
            if (pDraw != null)
            {
                scrollMouse = (ScrollType)(pDraw->dragscroll);
            }
            else
            {
                scrollMouse = ScrollType.None;
            }
            return scrollMouse;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->dragscroll = (int)value;
            }
        }
    }

    /// <summary>
    /// scrollkeys holds 1 or 0 after a set, and any nonzero value reads as true.
    /// </summary>
    [Description("Determines whether the picture is scrolled by the keyboard"), DefaultValue(typeof(bool), "False"), MDSerializable, Category("Scrolling")]
    public unsafe bool ScrollKeyboard
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool scrollKeyboard;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->scrollkeys == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                scrollKeyboard = nonZero != 0;
            }
            else
            {
                scrollKeyboard = false;
            }
            return scrollKeyboard;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->scrollkeys = value ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Writes scrollbars and then calls agt. The null fallback None is separate from the Auto95
    /// default.
    /// </summary>
    [MDSerializable, Category("Scrolling"), Description("Determines whether or not to show the scrollbars"), DefaultValue(typeof(ScrollBarStyle), "Auto95")]
    public unsafe ScrollBarStyle ScrollBars
    {
        get
        {
            var pDraw = m_pMDraw;
            ScrollBarStyle scrollBars;
            if (pDraw != null)
            {
                scrollBars = (ScrollBarStyle)(pDraw->scrollbars);
            }
            else
            {
                scrollBars = ScrollBarStyle.None;
            }
            return scrollBars;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->scrollbars = (int)value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// scrollcheck round-trips as 1 or 0. Without native state the property reports true, the same
    /// as its DefaultValue.
    /// </summary>
    [MDSerializable, Category("Scrolling"), Description("Determines whether or not to check that the picture inside the visible area"), DefaultValue(typeof(bool), "True")]
    public unsafe bool ScrollCheck
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool scrollCheck;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->scrollcheck == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                scrollCheck = nonZero != 0;
            }
            else
            {
                scrollCheck = true;
            }
            return scrollCheck;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->scrollcheck = value ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// grid is a 16-bit field, so the enum is narrowed to short before it is stored. agt follows
    /// the write.
    /// </summary>
    [MDSerializable, Description("Determines how to display a grid"), DefaultValue(typeof(GridView), "None"), Category("Grid")]
    public unsafe GridView GridShow
    {
        get
        {
            var pDraw = m_pMDraw;
            GridView gridView;
            if (pDraw != null)
            {
                gridView = (GridView)(pDraw->grid);
            }
            else
            {
                gridView = GridView.None;
            }
            return gridView;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->grid = (short)value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// gridstyle is likewise narrowed to short and followed by agt. Dots is both the null fallback
    /// and the default.
    /// </summary>
    [Category("Grid"), Description("Determines the grid style"), DefaultValue(typeof(GridStyle), "Dots"), MDSerializable]
    public unsafe GridStyle GridStyle
    {
        get
        {
            var pDraw = m_pMDraw;
            GridStyle gridStyle;
            if (pDraw != null)
            {
                gridStyle = (GridStyle)(pDraw->gridstyle);
            }
            else
            {
                gridStyle = GridStyle.Dots;
            }
            return gridStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->gridstyle = (short)value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// Unlike the other color setters, this one writes the ti result straight into gridcolor and
    /// then calls agt, instead of handing the color to a Module1 setter.
    /// </summary>
    [MDSerializable, Category("Grid"), Description("Determines the color of the grid elements"), DefaultValue(typeof(System.Drawing.Color), "Black")]
    public unsafe System.Drawing.Color GridColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color gridColor;
            if (pDraw != null)
            {
                gridColor = Module1.th((uint)(pDraw->gridcolor));
            }
            else
            {
                gridColor = System.Drawing.Color.Black;
            }
            return gridColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                var col = Module1.ti(value);
                var pDraw = m_pMDraw;
                pDraw->gridcolor = (int)col;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// gridsnap round-trips as 1 or 0 with no follow-up call.
    /// </summary>
    [MDSerializable, Category("Grid"), Description("Determines whether or not to align object coordinates to the grid"), DefaultValue(typeof(bool), "False")]
    public unsafe bool GridAlign
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool gridAlign;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (pDraw->gridsnap == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                gridAlign = nonZero != 0;
            }
            else
            {
                gridAlign = false;
            }
            return gridAlign;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->gridsnap = value ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Stored in gridxspan exactly as given, followed by agt. The getter reads the field back with
    /// no conversion.
    /// </summary>
    [MDSerializable, Description("Determine the distance between grid markers in picture logical units"), DefaultValue(20), Category("Grid")]
    public unsafe int GridWidth
    {
        get
        {
            var pDraw = m_pMDraw;
            int gridWidth;
            if (pDraw != null)
            {
                gridWidth = pDraw->gridxspan;
            }
            else
            {
                gridWidth = 0;
            }
            return gridWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->gridxspan = value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// Vertical counterpart of GridWidth, stored in gridyspan and followed by agt.
    /// </summary>
    [MDSerializable, Description("Determine the distance between grid markers in picture logical units"), DefaultValue(20), Category("Grid")]
    public unsafe int GridHeight
    {
        get
        {
            var pDraw = m_pMDraw;
            int gridHeight;
            if (pDraw != null)
            {
                gridHeight = pDraw->gridyspan;
            }
            else
            {
                gridHeight = 0;
            }
            return gridHeight;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->gridyspan = value;
                Module1.agt((TMetaDraw*)pDraw, 10, 0);
            }
        }
    }

    /// <summary>
    /// The four export values are plain int fields (extleft, exttop, extxsize, extysize). They are
    /// written with no unit conversion and no follow-up call.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Determines left margin offset of the exported (printed) picture")]
    public unsafe int ExportLeft
    {
        get
        {
            var pDraw = m_pMDraw;
            int exportLeft;
            if (pDraw != null)
            {
                exportLeft = pDraw->extleft;
            }
            else
            {
                exportLeft = 0;
            }
            return exportLeft;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->extleft = value;
            }
        }
    }

    /// <summary>
    /// Top export margin in exttop, handled like ExportLeft.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Determines top margin offset of the exported (printed) picture")]
    public unsafe int ExportTop
    {
        get
        {
            var pDraw = m_pMDraw;
            int exportTop;
            if (pDraw != null)
            {
                exportTop = pDraw->exttop;
            }
            else
            {
                exportTop = 0;
            }
            return exportTop;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->exttop = value;
            }
        }
    }

    /// <summary>
    /// Export width in extxsize, handled like ExportLeft.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Determines the width of the exported (printed) picture")]
    public unsafe int ExportWidth
    {
        get
        {
            var pDraw = m_pMDraw;
            int exportWidth;
            if (pDraw != null)
            {
                exportWidth = pDraw->extxsize;
            }
            else
            {
                exportWidth = 0;
            }
            return exportWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->extxsize = value;
            }
        }
    }

    /// <summary>
    /// Export height in extysize, handled like ExportLeft.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Determines the height of the exported (printed) picture")]
    public unsafe int ExportHeight
    {
        get
        {
            var pDraw = m_pMDraw;
            int exportHeight;
            if (pDraw != null)
            {
                exportHeight = pDraw->extysize;
            }
            else
            {
                exportHeight = 0;
            }
            return exportHeight;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->extysize = value;
            }
        }
    }

    /// <summary>
    /// Clip values use the same conversion pairs as the picture offsets: to and tp for horizontal
    /// values, tq and tr for vertical ones. They are written straight into the clipping fields
    /// rather than through a Module1 setter.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Specifies a clipping area of the main picture")]
    public unsafe float ClipLeft
    {
        get
        {
            var pDraw = m_pMDraw;
            float clipLeft;
            if (pDraw != null)
            {
                var clip = pDraw->clippings;
                clipLeft = Module1.tp(pDraw, clip);
            }
            else
            {
                clipLeft = 0;
            }
            return clipLeft;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var clip = Module1.to(pDraw, value);
                // The write goes through m_pMDraw while the conversion used the local copy; both
                // hold the same pointer.
                m_pMDraw->clippings = clip;
            }
        }
    }

    /// <summary>
    /// Vertical clip origin in clippingt, converted with tq on write and tr on read.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Specifies a clipping area of the main picture")]
    public unsafe float ClipTop
    {
        get
        {
            var pDraw = m_pMDraw;
            float clipTop;
            if (pDraw != null)
            {
                var clip = pDraw->clippingt;
                clipTop = Module1.tr(pDraw, clip);
            }
            else
            {
                clipTop = 0;
            }
            return clipTop;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var clip = Module1.tq(pDraw, value);
                m_pMDraw->clippingt = clip;
            }
        }
    }


    /// <summary>
    /// Horizontal clip extent in clippingx, converted like ClipLeft.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Specifies a clipping area of the main picture")]
    public unsafe float ClipWidth
    {
        get
        {
            var pDraw = m_pMDraw;
            float clipWidth;
            if (pDraw != null)
            {
                var clip = pDraw->clippingx;
                clipWidth = Module1.tp(pDraw, clip);
            }
            else
            {
                clipWidth = 0;
            }
            return clipWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var clip = Module1.to(pDraw, value);
                m_pMDraw->clippingx = clip;
            }
        }
    }

    /// <summary>
    /// Vertical clip extent in clippingy, converted like ClipTop.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MDSerializable, Category("Export"), Description("Specifies a clipping area of the main picture")]
    public unsafe float ClipHeight
    {
        get
        {
            var pDraw = m_pMDraw;
            float clipHeight;
            if (pDraw != null)
            {
                var clip = pDraw->clippingy;
                clipHeight = Module1.tr(pDraw, clip);
            }
            else
            {
                clipHeight = 0;
            }
            return clipHeight;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                var clip = Module1.tq(pDraw, value);
                m_pMDraw->clippingy = clip;
            }
        }
    }

    /// <summary>
    /// Raw int round trip through expflags. The null fallback is ExportFlags.Default.
    /// </summary>
    [MDSerializable, Description("Determines how to export objects when printing or exporting pictures"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Category("Export")]
    public unsafe ExportFlags ExportOptions
    {
        get
        {
            var pDraw = m_pMDraw;
            ExportFlags exportFlags;
            if (pDraw != null)
            {
                exportFlags = (ExportFlags)(pDraw->expflags);
            }
            else
            {
                exportFlags = ExportFlags.Default;
            }
            return exportFlags;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                pDraw->expflags = (int)value;
            }
        }
    }

    /// <summary>
    /// Write-only: the integer goes to afp, and there is no getter to read it back.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Export"), Description("Provides a handle to a temporary Device Context that will be imported into MetaDraw later")]
    public unsafe int MetaDC
    {
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afp((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Write-only: the integer goes to afn, with no getter.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Export"), Description("Determines a logical palette that is used for displaying the current picture")]
    public unsafe int Hpal
    {
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afn((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Unlike the other properties, this one has no named field. It reads and writes a float at a
    /// fixed byte offset from the start of the native structure, so it depends on that layout
    /// staying the same.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Export"), Description("Specifies scale factor for imported DXF files")]
    public unsafe float DXFScaleFactor
    {
        get
        {
            float scaleFactor;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                scaleFactor = *(float*)((nint)pDraw + 392);
            }
            else
            {
                scaleFactor = 0;
            }
            return scaleFactor;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                *(float*)((nint)pDraw + 392) = value;
            }
        }
    }

    /// <summary>
    /// Read through wp and written through xv, with the enum widened to uint for the call.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Specifies the way in which object's attributes are combined with the colors already on the display surface"), DefaultValue(typeof(DrawMode), "CopyPen")]
    public unsafe DrawMode DrawMode
    {
        get
        {
            var pDraw = m_pMDraw;
            DrawMode drawMode;
            if (pDraw != null)
            {
                drawMode = (DrawMode)Module1.wp((TMetaDraw*)pDraw);
            }
            else
            {
                drawMode = DrawMode.CopyPen;
            }
            return drawMode;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.xv((TMetaDraw*)pDraw, (uint)value);
            }
        }
    }

    /// <summary>
    /// Read through wq. The setter narrows the enum to short for xw.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines whether the object's border or background is transparent or opaque"), DefaultValue(typeof(BackStyle), "Transparent")]
    public unsafe BackStyle BackStyle
    {
        get
        {
            BackStyle backStyle;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                backStyle = (BackStyle)Module1.wq((TMetaDraw*)pDraw);
            }
            else
            {
                backStyle = BackStyle.Transparent;
            }
            return backStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.xw((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Overrides Control.BackColor so the value lives in native state rather than in Control's
    /// ambient property. The getter builds the color from ws and th, and the setter passes the ti
    /// result to xx. Without native state it reads White, separate from the Gray default.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines the background color of objects other than bitmaps"), DefaultValue(typeof(System.Drawing.Color), "Gray")]
    public override unsafe System.Drawing.Color BackColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color backColor;
            if (pDraw != null)
            {
                backColor = Module1.th(Module1.ws((TMetaDraw*)pDraw));
            }
            else
            {
                backColor = System.Drawing.Color.White;
            }
            return backColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.xx((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Read through wt and written as a short through xy.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines the line or border styles"), DefaultValue(typeof(LineStyle), "Solid")]
    public unsafe LineStyle LineStyle
    {
        get
        {
            LineStyle lineStyle;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                lineStyle = (LineStyle)Module1.wt((TMetaDraw*)pDraw);
            }
            else
            {
                lineStyle = LineStyle.Solid;
            }
            return lineStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.xy((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Float width, read through wu and written through xz with no conversion on the managed side.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines the width of the line or the object border width"), DefaultValue(typeof(float), "1")]
    public unsafe float LineWidth
    {
        get
        {
            float lineWidth;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                lineWidth = Module1.wu((TMetaDraw*)pDraw);
            }
            else
            {
                lineWidth = 0;
            }
            return lineWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.xz((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Read through wv and th; written through ti and ya.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines the color of a line or of an object border"), DefaultValue(typeof(System.Drawing.Color), "Black")]
    public unsafe System.Drawing.Color LineColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color lineColor;
            if (pDraw != null)
            {
                lineColor = Module1.th(Module1.wv((TMetaDraw*)pDraw));
            }
            else
            {
                lineColor = System.Drawing.Color.Black;
            }
            return lineColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.ya((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Read through ww; written as a short through yb.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines the method used to fill object"), DefaultValue(typeof(FillStyle), "Solid")]
    public unsafe FillStyle FillStyle
    {
        get
        {
            FillStyle fillStyle;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                fillStyle = (FillStyle)Module1.ww((TMetaDraw*)pDraw);
            }
            else
            {
                fillStyle = FillStyle.Solid;
            }
            return fillStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yb((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Read through wx and th; written through ti and yc. White is both the fallback and the
    /// default.
    /// </summary>
    [MDSerializable, Category("Attributes"), Description("Determines the color used to fill in objects"), DefaultValue(typeof(System.Drawing.Color), "White")]
    public unsafe System.Drawing.Color FillColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color fillColor;
            if (pDraw != null)
            {
                fillColor = Module1.th(Module1.wx((TMetaDraw*)pDraw));
            }
            else
            {
                fillColor = System.Drawing.Color.White;
            }
            return fillColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.yc((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Text color follows the same color path, using xh to read and ym to write.
    /// </summary>
    [MDSerializable, Category("Text"), Description("Specifies the color of the characters for the text object"), DefaultValue(typeof(System.Drawing.Color), "Black")]
    public unsafe System.Drawing.Color TextColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color textColor;
            if (pDraw != null)
            {
                textColor = Module1.th(Module1.xh((TMetaDraw*)pDraw));
            }
            else
            {
                textColor = System.Drawing.Color.Black;
            }
            return textColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.ym((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Read through xi; written as a short through yn.
    /// </summary>
    [MDSerializable, Category("Text"), Description("Determines how text will be aligned in horizontal direction"), DefaultValue(typeof(TextHAlign), "Left")]
    public unsafe TextHAlign TextHAlign
    {
        get
        {
            TextHAlign textHAlign;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                textHAlign = (TextHAlign)Module1.xi((TMetaDraw*)pDraw);
            }
            else
            {
                textHAlign = TextHAlign.Left;
            }
            return textHAlign;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yn((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Read through xj; written as a short through yo.
    /// </summary>
    [MDSerializable, Category("Text"), Description("Determines how text will be aligned in vertical direction"), DefaultValue(typeof(TextVAlign), "Top")]
    public unsafe TextVAlign TextVAlign
    {
        get
        {
            TextVAlign textVAlign;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                textVAlign = (TextVAlign)Module1.xj((TMetaDraw*)pDraw);
            }
            else
            {
                textVAlign = TextVAlign.Top;
            }
            return textVAlign;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yo((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Overrides Control.Text so the string goes to native state. In design mode the getter returns
    /// null before touching native state, and it also returns null when no native object exists.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Sets/Returns the text string for the text objects"), Category("Text")]
    public override unsafe string Text
    {
        get
        {
            if (base.DesignMode)
            {
                return null;
            }
            var pDraw = m_pMDraw;
            string text;
            if (pDraw != null)
            {
                // The string is read through afm and te.
                text = Module1.te(Module1.afm((TMetaDraw*)pDraw));
            }
            else
            {
                text = null;
            }
            return text;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                // The setter hands the string, null included, to afl and never calls base.Text.
                // Control's own text storage is therefore not updated and the base TextChanged
                // event is not raised here.
                Module1.afl((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Read through xk; written as a short through yp.
    /// </summary>
    [MDSerializable, Category("Text"), Description("Specifies the style of a text object"), DefaultValue(typeof(TextStyle), "Standard")]
    public unsafe TextStyle TextStyle
    {
        get
        {
            TextStyle textStyle;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                textStyle = (TextStyle)Module1.xk((TMetaDraw*)pDraw);
            }
            else
            {
                textStyle = TextStyle.Standard;
            }
            return textStyle;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yp((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Rotation angle as a float, read through wy and written through yd.
    /// </summary>
    [MDSerializable, Category("Font"), Description("Specifies the rotation angle, in degrees, of the text object"), DefaultValue(typeof(float), "0")]
    public unsafe float FontOrient
    {
        get
        {
            float fontOrient;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                fontOrient = Module1.wy((TMetaDraw*)pDraw);
            }
            else
            {
                fontOrient = 0;
            }
            return fontOrient;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yd((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// The four font style flags share one pattern: a Module1 read call whose nonzero result means
    /// true, and a setter call given 1 or 0. Bold uses wz and ye.
    /// </summary>
    [MDSerializable, Category("Font"), Description("Determines whether the font style for a text object is bold"), DefaultValue(typeof(bool), "False")]
    public unsafe bool FontBold
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool fontBold;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.wz((TMetaDraw*)pDraw) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                fontBold = nonZero != 0;
            }
            else
            {
                fontBold = false;
            }
            return fontBold;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.ye((TMetaDraw*)pDraw, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Italic uses xa to read and yf to write.
    /// </summary>
    [MDSerializable, Category("Font"), Description("Determines whether the font style for a text object is italic"), DefaultValue(typeof(bool), "False")]
    public unsafe bool FontItalic
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool fontItalic;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.xa((TMetaDraw*)pDraw) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                fontItalic = nonZero != 0;
            }
            else
            {
                fontItalic = false;
            }
            return fontItalic;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yf((TMetaDraw*)pDraw, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Strikethrough uses xb to read and yg to write.
    /// </summary>
    [MDSerializable, Category("Font"), Description("Determines whether the font style for a text object is Striked"), DefaultValue(typeof(bool), "False")]
    public unsafe bool FontStrikethru
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool fontStrikethru;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.xb((TMetaDraw*)pDraw) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                fontStrikethru = nonZero != 0;
            }
            else
            {
                fontStrikethru = false;
            }
            return fontStrikethru;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yg((TMetaDraw*)pDraw, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Underline uses xc to read and yh to write.
    /// </summary>
    [MDSerializable, Category("Font"), Description("Determines whether the font style for a text object is underlined"), DefaultValue(typeof(bool), "False")]
    public unsafe bool FontUnderline
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool fontUnderline;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.xc((TMetaDraw*)pDraw) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                fontUnderline = nonZero != 0;
            }
            else
            {
                fontUnderline = false;
            }
            return fontUnderline;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yh((TMetaDraw*)pDraw, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Read through xd and written through yi. The null fallback is 0 rather than the default of
    /// 12.
    /// </summary>
    [Category("Font"), Description("Determines the font size for the text object characters"), DefaultValue(typeof(float), "12"), MDSerializable]
    public unsafe float FontSize
    {
        get
        {
            float fontSize;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                fontSize = Module1.xd((TMetaDraw*)pDraw);
            }
            else
            {
                fontSize = 0;
            }
            return fontSize;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yi((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Read through xe and written through yj.
    /// </summary>
    [Category("Font"), Description("Determines the average width of the text object characters"), DefaultValue(typeof(float), "0"), MDSerializable]
    public unsafe float FontWidth
    {
        get
        {
            float fontWidth;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                fontWidth = Module1.xe((TMetaDraw*)pDraw);
            }
            else
            {
                fontWidth = 0;
            }
            return fontWidth;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yj((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// The name is read through xf and te. The setter passes the string to yk unchanged, null
    /// included. The null fallback is null, while DefaultValue names Arial.
    /// </summary>
    [Category("Font"), Description("Determines the font name for a text object"), DefaultValue(typeof(string), "Arial"), MDSerializable]
    public unsafe string FontName
    {
        get
        {
            var pDraw = m_pMDraw;
            string fontName;
            if (pDraw != null)
            {
                fontName = Module1.te(Module1.xf((TMetaDraw*)pDraw));
            }
            else
            {
                fontName = null;
            }
            return fontName;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yk((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// The character set is narrowed to short for yl, so values beyond 16 bits wrap.
    /// </summary>
    [MDSerializable, Category("Font"), Description("Determines the character set used to display text"), DefaultValue(0)]
    public unsafe int FontCharSet
    {
        get
        {
            var pDraw = m_pMDraw;
            int fontCharSet;
            if (pDraw != null)
            {
                fontCharSet = Module1.xg((TMetaDraw*)pDraw);
            }
            else
            {
                fontCharSet = 0;
            }
            return fontCharSet;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yl((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Read through za and written through agm. ObjHandle.Null is returned when no native object
    /// exists.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Determines the object(s) that are being affected by the specified action")]
    public unsafe ObjHandle Current
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjHandle current;
            if (pDraw != null)
            {
                current = Module1.za((TMetaDraw*)pDraw);
            }
            else
            {
                current = ObjHandle.Null;
            }
            return current;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agm((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Counts objects for the given handle through afk, and returns 0 without native state.
    /// </summary>
    public unsafe int get_ObjCount(ObjHandle handle)
    {
        var pDraw = m_pMDraw;
        int count;
        if (pDraw != null)
        {
            count = Module1.afk((TMetaDraw*)pDraw, handle);
        }
        else
        {
            count = 0;
        }
        return count;
    }

    /// <summary>
    /// Read through afj; the setter passes the number to afi.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Returns the number of objects")]
    public unsafe int ObjNumber
    {
        get
        {
            var pDraw = m_pMDraw;
            int objNumber;
            if (pDraw != null)
            {
                objNumber = Module1.afj((TMetaDraw*)pDraw);
            }
            else
            {
                objNumber = 0;
            }
            return objNumber;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afi((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Read-only; the string comes from afh through te.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Specifies an associated internet URL for the object")]
    public unsafe string ObjURL
    {
        get
        {
            var pDraw = m_pMDraw;
            string url;
            if (pDraw != null)
            {
                url = Module1.te(Module1.afh((TMetaDraw*)pDraw));
            }
            else
            {
                url = null;
            }
            return url;
        }
    }

    /// <summary>
    /// Read-only, and the only string getter in the class that goes through tf instead of te, with
    /// its input supplied by aff.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Specifies an associated internet URL for the object")]
    public unsafe string ObjTag
    {
        get
        {
            var pDraw = m_pMDraw;
            string tag;
            if (pDraw != null)
            {
                tag = Module1.tf(Module1.aff((TMetaDraw*)pDraw));
            }
            else
            {
                tag = null;
            }
            return tag;
        }
    }

    /// <summary>
    /// The count is narrowed to short for afa and read back through afb.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Specifies the number of tags associated with the object")]
    public unsafe int ObjTagsCount
    {
        get
        {
            var pDraw = m_pMDraw;
            int objTagsCount;
            if (pDraw != null)
            {
                objTagsCount = Module1.afb((TMetaDraw*)pDraw);
            }
            else
            {
                objTagsCount = 0;
            }
            return objTagsCount;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.afa((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// The index is narrowed to short before aez, and its result is passed through te.
    /// </summary>
    public unsafe string get_ObjTagsName(int idx)
    {
        var pDraw = m_pMDraw;
        string tagName;
        if (pDraw != null)
        {
            tagName = Module1.te(Module1.aez((TMetaDraw*)pDraw, (short)idx));
        }
        else
        {
            tagName = null;
        }
        return tagName;
    }

    /// <summary>
    /// Read through aev and written through aeu. The null fallback is ObjectTypes.Container.
    /// </summary>
    [Category("Object"), Description("Returns/Changes type of the object or group of the objects"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe ObjectTypes ObjType
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjectTypes objType;
            if (pDraw != null)
            {
                objType = (ObjectTypes)Module1.aev((TMetaDraw*)pDraw);
            }
            else
            {
                objType = ObjectTypes.Container;
            }
            return objType;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aeu((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// Visible, Selected and Opened share agq for reading and agn for writing, told apart by the
    /// first integer: 0 here, 1 for ObjSelected and 2 for ObjOpened. Any nonzero agq result reads
    /// as true, and agn receives 1 or 0.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Determines object's visible status")]
    public unsafe bool ObjVisible
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool objVisible;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.agq((TMetaDraw*)pDraw, 0) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                objVisible = nonZero != 0;
            }
            else
            {
                objVisible = false;
            }
            return objVisible;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agn((TMetaDraw*)pDraw, 0, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Read through aet and written through aes. Returns None without native state.
    /// </summary>
    [Category("Object"), Description("Determines object's HotSpot flags"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe ObjHotSpot ObjHotSpot
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjHotSpot objHotSpot;
            if (pDraw != null)
            {
                objHotSpot = (ObjHotSpot)Module1.aet((TMetaDraw*)pDraw);
            }
            else
            {
                objHotSpot = WELRONEX.MetaDraw.ObjHotSpot.None;
            }
            return objHotSpot;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aes((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// Index 1 of agq and agn.
    /// </summary>
    [Category("Object"), Description("Returns/Changes the object selection status"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe bool ObjSelected
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool objSelected;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.agq((TMetaDraw*)pDraw, 1) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                objSelected = nonZero != 0;
            }
            else
            {
                objSelected = false;
            }
            return objSelected;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agn((TMetaDraw*)pDraw, 1, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Index 2 of agq and agn.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Returns/Changes the object open status")]
    public unsafe bool ObjOpened
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool objOpened;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.agq((TMetaDraw*)pDraw, 2) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                objOpened = nonZero != 0;
            }
            else
            {
                objOpened = false;
            }
            return objOpened;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.agn((TMetaDraw*)pDraw, 2, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Read through xl and written through yq.
    /// </summary>
    [Category("Object"), Description("Determines the object rotation angle"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe float ObjRotation
    {
        get
        {
            float objRotation;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                objRotation = Module1.xl((TMetaDraw*)pDraw);
            }
            else
            {
                objRotation = 0;
            }
            return objRotation;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yq((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Read through aer and written through aeq.
    /// </summary>
    [Category("Object"), Description("Determines the object status flags"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe ObjStatus ObjStatus
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjStatus objStatus;
            if (pDraw != null)
            {
                objStatus = (ObjStatus)Module1.aer((TMetaDraw*)pDraw);
            }
            else
            {
                objStatus = WELRONEX.MetaDraw.ObjStatus.None;
            }
            return objStatus;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aeq((TMetaDraw*)pDraw, (int)value);
            }
        }
    }

    /// <summary>
    /// The four bounds are read-only and come from agp, with index 0 to 3 for left, top, right and
    /// bottom. No conversion is applied on the managed side.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Category("Object"), Description("Determines the logical coordinate of the left object boundary")]
    public unsafe int ObjLeft
    {
        get
        {
            var pDraw = m_pMDraw;
            int objLeft;
            if (pDraw != null)
            {
                objLeft = Module1.agp((TMetaDraw*)pDraw, 0);
            }
            else
            {
                objLeft = 0;
            }
            return objLeft;
        }
    }

    /// <summary>
    /// Index 1 of agp.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Determines the logical coordinate of the top object boundary")]
    public unsafe int ObjTop
    {
        get
        {
            var pDraw = m_pMDraw;
            int objTop;
            if (pDraw != null)
            {
                objTop = Module1.agp((TMetaDraw*)pDraw, 1);
            }
            else
            {
                objTop = 0;
            }
            return objTop;
        }
    }

    /// <summary>
    /// Index 2 of agp.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Determines the logical coordinate of the right object boundary")]
    public unsafe int ObjRight
    {
        get
        {
            var pDraw = m_pMDraw;
            int objRight;
            if (pDraw != null)
            {
                objRight = Module1.agp((TMetaDraw*)pDraw, 2);
            }
            else
            {
                objRight = 0;
            }
            return objRight;
        }
    }

    /// <summary>
    /// Index 3 of agp.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Determines the logical coordinate of the bootom object boundary")]
    public unsafe int ObjBottom
    {
        get
        {
            var pDraw = m_pMDraw;
            int objBottom;
            if (pDraw != null)
            {
                objBottom = Module1.agp((TMetaDraw*)pDraw, 3);
            }
            else
            {
                objBottom = 0;
            }
            return objBottom;
        }
    }

    /// <summary>
    /// Read through adv and written through adu.
    /// </summary>
    [Category("Object"), Description("Determines the resolution for convertation to polylines"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public unsafe int ObjResolution
    {
        get
        {
            var pDraw = m_pMDraw;
            int objResolution;
            if (pDraw != null)
            {
                objResolution = Module1.adv((TMetaDraw*)pDraw);
            }
            else
            {
                objResolution = 0;
            }
            return objResolution;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.adu((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Write-only: the picture goes to LoadPicture with PictureSource.CheckClbrFormats and the
    /// default picture type, and the int result is discarded.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Object"), Description("Returns or replaces picture for the specified object(s)")]
    public MDPicture ObjPicture
    {
        set
        {
            LoadPicture(value, PictureSource.CheckClbrFormats, WELRONEX.MetaDraw.PictureType.Default);
        }
    }

    /// <summary>
    /// Coordinate conversions all go through ago with an index. The ClientToLogic methods pass 0
    /// for X and 1 for Y, and the LogicToClient methods pass 2 for X and 3 for Y. This method
    /// converts Y before X and returns (0, 0) without native state.
    /// </summary>
    [Description("Convert logical picture coordinates to the window client area coordinates"), Category("Object")]
    public unsafe System.Drawing.Point LogicToClient(System.Drawing.Point crd)
    {
        if (m_pMDraw == null)
        {
            return new System.Drawing.Point(0, 0);
        }
        var y = crd.Y;
        var clientY = Module1.ago((TMetaDraw*)m_pMDraw, 3, y);
        var x = crd.X;
        var pDraw = (TMetaDraw*)m_pMDraw;
        return new System.Drawing.Point(Module1.ago(pDraw, 2, x), clientY);
    }

    /// <summary>
    /// Index 2 of ago. The 0 returned without native state is also a valid coordinate, so the
    /// result alone does not show which case occurred.
    /// </summary>
    [Category("Object"), Description("Convert a logical picture X-coordinate to the window client area coordinate")]
    public unsafe int LogicToClientX(int crd)
    {
        var pDraw = m_pMDraw;
        int clientX;
        if (pDraw != null)
        {
            clientX = Module1.ago((TMetaDraw*)pDraw, 2, crd);
        }
        else
        {
            clientX = 0;
        }
        return clientX;
    }

    /// <summary>
    /// Index 3 of ago; returns 0 without native state.
    /// </summary>
    [Category("Object"), Description("Convert a logical picture Y-coordinate to the window client area coordinate")]
    public unsafe int LogicToClientY(int crd)
    {
        var pDraw = m_pMDraw;
        int clientY;
        if (pDraw != null)
        {
            clientY = Module1.ago((TMetaDraw*)pDraw, 3, crd);
        }
        else
        {
            clientY = 0;
        }
        return clientY;
    }

    /// <summary>
    /// Uses index 1 for Y and 0 for X, converting Y first like LogicToClient.
    /// </summary>
    [Category("Object"), Description("Convert a window client area coordinates to logical picture coordinates")]
    public unsafe System.Drawing.Point ClientToLogic(System.Drawing.Point pt)
    {
        if (m_pMDraw == null)
        {
            return new System.Drawing.Point(0, 0);
        }
        var y = pt.Y;
        var logicY = Module1.ago((TMetaDraw*)m_pMDraw, 1, y);
        var x = pt.X;
        var pDraw = (TMetaDraw*)m_pMDraw;
        return new System.Drawing.Point(Module1.ago(pDraw, 0, x), logicY);
    }

    /// <summary>
    /// Index 0 of ago.
    /// </summary>
    [Category("Object"), Description("Convert a window client area coordinate to logical picture X-coordinate")]
    public unsafe int ClientToLogicX(int pos)
    {
        var pDraw = m_pMDraw;
        int logicX;
        if (pDraw != null)
        {
            logicX = Module1.ago((TMetaDraw*)pDraw, 0, pos);
        }
        else
        {
            logicX = 0;
        }
        return logicX;
    }

    /// <summary>
    /// Index 1 of ago.
    /// </summary>
    [Category("Object"), Description("Convert a window client area coordinate to logical picture Y-coordinate")]
    public unsafe int ClientToLogicY(int pos)
    {
        var pDraw = m_pMDraw;
        int logicY;
        if (pDraw != null)
        {
            logicY = Module1.ago((TMetaDraw*)pDraw, 1, pos);
        }
        else
        {
            logicY = 0;
        }
        return logicY;
    }

    /// <summary>
    /// Hands the Actions value to aep as an int and returns nothing.
    /// </summary>
    public unsafe void Action(Actions act)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.aep((TMetaDraw*)pDraw, (int)act);
        }
    }

    /// <summary>
    /// Each per-link attribute has one read call and one write call, and both take the LinkIndex as
    /// an int. Style uses xq and yv, and the style is narrowed to short on write.
    /// </summary>
    public unsafe LinkStyle get_LinkStyle(LinkIndex idx)
    {
        var pDraw = m_pMDraw;
        LinkStyle linkStyle;
        if (pDraw != null)
        {
            linkStyle = (LinkStyle)Module1.xq((TMetaDraw*)pDraw, (int)idx);
        }
        else
        {
            linkStyle = WELRONEX.MetaDraw.LinkStyle.None;
        }
        return linkStyle;
    }

    public unsafe void set_LinkStyle(LinkIndex idx, LinkStyle style)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.yv((TMetaDraw*)pDraw, (int)idx, (short)style);
        }
    }

    /// <summary>
    /// Width is read through xr and written as a float through yw.
    /// </summary>
    public unsafe float get_LinkWidth(LinkIndex idx)
    {
        float linkWidth;
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            linkWidth = Module1.xr((TMetaDraw*)pDraw, (int)idx);
        }
        else
        {
            linkWidth = 0;
        }
        return linkWidth;
    }

    public unsafe void set_LinkWidth(LinkIndex idx, float width)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.yw((TMetaDraw*)pDraw, (int)idx, width);
        }
    }

    /// <summary>
    /// Length is read through xs and written through yx.
    /// </summary>
    public unsafe float get_LinkLength(LinkIndex idx)
    {
        float linkLength;
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            linkLength = Module1.xs((TMetaDraw*)pDraw, (int)idx);
        }
        else
        {
            linkLength = 0;
        }
        return linkLength;
    }

    public unsafe void set_LinkLength(LinkIndex idx, float len)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.yx((TMetaDraw*)pDraw, (int)idx, len);
        }
    }

    /// <summary>
    /// Read through xt; the flags are narrowed to short for yy.
    /// </summary>
    public unsafe LinkFlags get_LinkFlags(LinkIndex idx)
    {
        var pDraw = m_pMDraw;
        LinkFlags linkFlags;
        if (pDraw != null)
        {
            linkFlags = (LinkFlags)Module1.xt((TMetaDraw*)pDraw, (int)idx);
        }
        else
        {
            linkFlags = WELRONEX.MetaDraw.LinkFlags.None;
        }
        return linkFlags;
    }

    public unsafe void set_LinkFlags(LinkIndex idx, LinkFlags flags)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.yy((TMetaDraw*)pDraw, (int)idx, (short)flags);
        }
    }

    /// <summary>
    /// Read through aeo and written through aen. Returns ObjHandle.Null without native state.
    /// </summary>
    public unsafe ObjHandle get_LinkObject(LinkIndex idx)
    {
        var pDraw = m_pMDraw;
        ObjHandle linkObject;
        if (pDraw != null)
        {
            linkObject = Module1.aeo((TMetaDraw*)pDraw, (int)idx);
        }
        else
        {
            linkObject = ObjHandle.Null;
        }
        return linkObject;
    }

    public unsafe void set_LinkObject(LinkIndex idx, ObjHandle @object)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.aen((TMetaDraw*)pDraw, (int)idx, @object);
        }
    }

    /// <summary>
    /// Color is read through xu and th, and written through ti and yz.
    /// </summary>
    public unsafe System.Drawing.Color get_LinkColor(LinkIndex idx)
    {
        var pDraw = m_pMDraw;
        System.Drawing.Color linkColor;
        if (pDraw != null)
        {
            linkColor = Module1.th(Module1.xu((TMetaDraw*)pDraw, (int)idx));
        }
        else
        {
            linkColor = System.Drawing.Color.Black;
        }
        return linkColor;
    }

    public unsafe void set_LinkColor(LinkIndex idx, System.Drawing.Color color)
    {
        if (m_pMDraw != null)
        {
            Module1.yz((TMetaDraw*)m_pMDraw, (int)idx, Module1.ti(color));
        }
    }

    /// <summary>
    /// Read through aek and written through aej.
    /// </summary>
    [Category("Links"), Description("Determines a label object associated with the link"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public unsafe ObjHandle LinkLabel
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjHandle linkLabel;
            if (pDraw != null)
            {
                linkLabel = Module1.aek((TMetaDraw*)pDraw);
            }
            else
            {
                linkLabel = ObjHandle.Null;
            }
            return linkLabel;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aej((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// IndexerName makes this indexer appear as ObjLinks to other languages. The index is narrowed
    /// to short for aem and the result is cast to ObjHandle. There is no setter.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Links"), Description("Determines the list of links connected to the object"), System.Runtime.CompilerServices.IndexerName("ObjLinks")]
    public unsafe ObjHandle this[int idx]
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjHandle link;
            if (pDraw != null)
            {
                link = (ObjHandle)Module1.aem((TMetaDraw*)pDraw, (short)idx);
            }
            else
            {
                link = ObjHandle.Null;
            }
            return link;
        }
    }

    /// <summary>
    /// Read-only count from ael.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Links"), Description("Determines the number of links connected to the object")]
    public unsafe int ObjLinkCount
    {
        get
        {
            var pDraw = m_pMDraw;
            int objLinkCount;
            if (pDraw != null)
            {
                objLinkCount = Module1.ael((TMetaDraw*)pDraw);
            }
            else
            {
                objLinkCount = 0;
            }
            return objLinkCount;
        }
    }

    /// <summary>
    /// Shadow style is read through xm and written as a short through yr.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Shadow"), Description("Determines object's shadow style")]
    public unsafe ObjShadow ObjShadow
    {
        get
        {
            var pDraw = m_pMDraw;
            ObjShadow objShadow;
            if (pDraw != null)
            {
                objShadow = (ObjShadow)Module1.xm((TMetaDraw*)pDraw);
            }
            else
            {
                objShadow = WELRONEX.MetaDraw.ObjShadow.None;
            }
            return objShadow;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yr((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Shadow color is read through xn and th, and written through ti and ys.
    /// </summary>
    [Category("Shadow"), Description("Determines object's shadow color"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe System.Drawing.Color ObjShadowColor
    {
        get
        {
            var pDraw = m_pMDraw;
            System.Drawing.Color objShadowColor;
            if (pDraw != null)
            {
                objShadowColor = Module1.th(Module1.xn((TMetaDraw*)pDraw));
            }
            else
            {
                objShadowColor = System.Drawing.Color.Black;
            }
            return objShadowColor;
        }
        set
        {
            if (m_pMDraw != null)
            {
                Module1.ys((TMetaDraw*)m_pMDraw, Module1.ti(value));
            }
        }
    }

    /// <summary>
    /// Offsets are integers with no conversion; X uses xo to read and yt to write.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Category("Shadow"), Description("Determines object's shadow X-offset")]
    public unsafe int ObjShadowOfsX
    {
        get
        {
            var pDraw = m_pMDraw;
            int objShadowOfsX;
            if (pDraw != null)
            {
                objShadowOfsX = Module1.xo((TMetaDraw*)pDraw);
            }
            else
            {
                objShadowOfsX = 0;
            }
            return objShadowOfsX;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yt((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// Y offset uses xp to read and yu to write.
    /// </summary>
    [Category("Shadow"), Description("Determines object's shadow Y-offset"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe int ObjShadowOfsY
    {
        get
        {
            var pDraw = m_pMDraw;
            int objShadowOfsY;
            if (pDraw != null)
            {
                objShadowOfsY = Module1.xp((TMetaDraw*)pDraw);
            }
            else
            {
                objShadowOfsY = 0;
            }
            return objShadowOfsY;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.yu((TMetaDraw*)pDraw, value);
            }
        }
    }

    /// <summary>
    /// The value is narrowed to short for aec and read back through aed.
    /// </summary>
    [Category("Undo"), Description("Determines the number of stored Undo commands"), MDSerializable, DefaultValue(0)]
    public unsafe int UndoLevels
    {
        get
        {
            var pDraw = m_pMDraw;
            int undoLevels;
            if (pDraw != null)
            {
                undoLevels = Module1.aed((TMetaDraw*)pDraw);
            }
            else
            {
                undoLevels = 0;
            }
            return undoLevels;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aec((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Any nonzero aeb result reads as true, and aea receives 1 or 0.
    /// </summary>
    [Category("Undo"), Description("Starts/Ends grouping of Undo commands"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public unsafe bool UndoGrouping
    {
        [return: MarshalAs(UnmanagedType.I1)]
        get
        {
            bool undoGrouping;
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                int nonZero;
                if (Module1.aeb((TMetaDraw*)pDraw) == 0)
                {
                    nonZero = 0;
                }
                else
                {
                    nonZero = 1;
                }
                undoGrouping = nonZero != 0;
            }
            else
            {
                undoGrouping = false;
            }
            return undoGrouping;
        }
        [param: MarshalAs(UnmanagedType.I1)]
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.aea((TMetaDraw*)pDraw, value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Can be written as well as read: the value is narrowed to short for ady and read through adz.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Undo"), Description("Returns/Sets the number of undo commands available in the UNDO buffer")]
    public unsafe int UndoAvailable
    {
        get
        {
            var pDraw = m_pMDraw;
            int undoAvailable;
            if (pDraw != null)
            {
                undoAvailable = Module1.adz((TMetaDraw*)pDraw);
            }
            else
            {
                undoAvailable = 0;
            }
            return undoAvailable;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.ady((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Redo counterpart of UndoAvailable, using adx and adw.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Returns/Sets the number of redo commands available in the REDO buffer"), Browsable(false), Category("Undo")]
    public unsafe int RedoAvailable
    {
        get
        {
            var pDraw = m_pMDraw;
            int redoAvailable;
            if (pDraw != null)
            {
                redoAvailable = Module1.adx((TMetaDraw*)pDraw);
            }
            else
            {
                redoAvailable = 0;
            }
            return redoAvailable;
        }
        set
        {
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                Module1.adw((TMetaDraw*)pDraw, (short)value);
            }
        }
    }

    /// <summary>
    /// Read-only: the string comes from the urltarget field through te, and there is no setter.
    /// </summary>
    [Category("Web"), Description("Specifies the name of the frame in which to display the Web document"), MDSerializable, DefaultValue("")]
    public unsafe string WebTargetFrame
    {
        get
        {
            var pDraw = m_pMDraw;
            string targetFrame;
            if (pDraw != null)
            {
                targetFrame = Module1.te(pDraw->urltarget);
            }
            else
            {
                targetFrame = null;
            }
            return targetFrame;
        }
    }

    /// <summary>
    /// Read-only, built from the urlbase field through te.
    /// </summary>
    [MDSerializable, Category("Web"), Description("Determines URL base that will be added to ObjURL to construct a full URL"), DefaultValue("")]
    public unsafe string WebURLBase
    {
        get
        {
            var pDraw = m_pMDraw;
            string urlBase;
            if (pDraw != null)
            {
                urlBase = Module1.te(pDraw->urlbase);
            }
            else
            {
                urlBase = null;
            }
            return urlBase;
        }
    }

    /// <summary>
    /// The getter always returns null, and the attributes keep the property out of the property
    /// browser and designer serialization.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Image? BackgroundImage
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Follows the WinForms Reset naming convention for Picture. Assigning null through the
    /// property clears m_pPicMain and passes null to LoadPicture.
    /// </summary>
    public void ResetPicture()
    {
        this.Picture = null;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    unsafe public bool ShouldSerializePicture()
    {
        int serialize;
        var pDraw = m_pMDraw;
        // Serializes only when native state exists, adt returns a non-null container, and adn on
        // it with arguments 0 and 1 yields a positive number. adt is called twice, once for the
        // null test and once for adn.
        if (pDraw != null && Module1.adt((TMetaDraw*)pDraw) != null && Module1.adn(Module1.adt((TMetaDraw*)m_pMDraw), 0, 1) > 0)
        {
            serialize = 1;
        }
        else
        {
            serialize = 0;
        }
        return serialize != 0;
    }

    /// <summary>
    /// Assigns null through the PictureImage setter. In design mode this clears m_pPicImage; at run
    /// time it sends null to LoadPicture.
    /// </summary>
    public void ResetPictureImage()
    {
        this.PictureImage = null;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    unsafe public bool ShouldSerializePictureImage()
    {
        int serialize;
        var pPicImage = this.m_pPicImage;
        // A cached picture counts only when its Type is not None. A missing or None cache defers
        // to the native handle.
        if (pPicImage == null || pPicImage.Type == WELRONEX.MetaDraw.PictureType.None)
        {
            var pDraw = m_pMDraw;
            // The native handle must be nonzero and give a positive adn result with arguments 0
            // and 1 before the property is serialized.
            if (pDraw == null || pDraw->imgpicture == 0 || Module1.adn((TMContainer*)pDraw->imgpicture, 0, 1) <= 0)
            {
                serialize = 0;
            }
            else
            {
                serialize = 1;
            }
        }
        else
        {
            serialize = 1;
        }
        return serialize != 0;
    }

    [Description("Import/Export a picture to/from the MetaDraw control"), Category("Pictures")]
    public unsafe MDPicture? Picture
    {
        get
        {
            // The design-time cache wins over native state whenever it is set.
            var pPicMain = this.m_pPicMain;
            if (pPicMain != null)
            {
                return pPicMain;
            }
            var pDraw = m_pMDraw;
            if (pDraw != null && pDraw->picsystem != 0)
            {
                // A new MDPicture is built around adt's result on every read while picsystem is
                // nonzero, so two reads return two distinct wrapper objects.
                return new MDPicture((TMObject*)Module1.adt((TMetaDraw*)pDraw));
            }
            return null;
        }
        set
        {
            // Only a non-null design-mode value whose Type is neither EnhMetafile nor Metafile is
            // cached. Every other assignment clears the cache.
            if (DesignMode && value != null && value.Type != WELRONEX.MetaDraw.PictureType.EnhMetafile && value.Type != WELRONEX.MetaDraw.PictureType.Metafile)
            {
                m_pPicMain = value;
            }
            else
            {
                m_pPicMain = null;
            }
            // Runs for every assignment, null included, so metafiles are still loaded in the
            // designer even though they are not cached.
            LoadPicture(value, PictureSource.Picture, WELRONEX.MetaDraw.PictureType.Default);
        }
    }

    [Description("Specifies the temporary picture"), Category("Pictures"), MDSerializable]
    public unsafe MDPicture? PictureImage
    {
        get
        {
            var pPicImage = this.m_pPicImage;
            if (pPicImage != null)
            {
                return pPicImage;
            }
            var pDraw = m_pMDraw;
            if (pDraw != null)
            {
                // The native imgpicture value is taken as an unsigned handle, and a zero handle
                // means no picture.
                var handle = (uint)pDraw->imgpicture;
                if (handle != 0)
                {
                    return new MDPicture(handle);
                }
            }
            return null;
        }
        set
        {
            // In design mode the value is only cached and LoadPicture is not called. At run time
            // it is loaded and the cache keeps its old value.
            if (DesignMode)
            {
                m_pPicImage = value;
            }
            else
            {
                LoadPicture(value, PictureSource.PictureImage, WELRONEX.MetaDraw.PictureType.Default);
            }
        }
    }

    /// <summary>
    /// Reading goes through CurrentPicture, while writing loads into PictureSource.PictureClip.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Pictures"), Description("Determines the part of the main picture")]
    public MDPicture? PictureClip
    {
        get
        {
            return CurrentPicture();
        }
        set
        {
            LoadPicture(value, PictureSource.PictureClip, WELRONEX.MetaDraw.PictureType.Default);
        }
    }

    /// <summary>
    /// Write-only. In design mode the value is both cached in m_pPicBack and loaded; at run time it
    /// is only loaded.
    /// </summary>
    [DefaultValue(typeof(object), "(None)"), MDSerializable, Category("Pictures"), Description("Specifies the background picture")]
    public MDPicture? BackPicture
    {
        set
        {
            if (DesignMode)
            {
                m_pPicBack = value;
            }
            LoadPicture(value, PictureSource.BackPicture, WELRONEX.MetaDraw.PictureType.Default);
        }
    }

    /// <summary>
    /// Write-only. Design mode caches without loading, and run time loads without caching.
    /// </summary>
    [MDSerializable, Category("Pictures"), Description("Specifies the object fill pattern"), DefaultValue(typeof(object), "(None)")]
    public MDPicture? FillPattern
    {
        set
        {
            if (DesignMode)
            {
                m_pPicPattern = value;
            }
            else
            {
                LoadPicture(value, PictureSource.FillPattern, WELRONEX.MetaDraw.PictureType.Default);
            }
        }
    }

    /// <summary>
    /// Same split as FillPattern, loading into PictureSource.MouseCursor at run time.
    /// </summary>
    [MDSerializable, DefaultValue(typeof(MDPicture), "(None)"), Category("Pictures"), Description("Specifies the user cursor shape")]
    public MDPicture? MouseCursor
    {
        set
        {
            if (DesignMode)
            {
                m_pPicCursor = value;
            }
            else
            {
                LoadPicture(value, PictureSource.MouseCursor, WELRONEX.MetaDraw.PictureType.Default);
            }
        }
    }

    unsafe public void ShowAboutBox()
    {
        // Calls ve, the same path that assigning About takes.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.ve(pDraw);
        }
    }

    /// <summary>
    ///     Refreshes the control
    /// </summary>
    unsafe override public void Refresh()
    {
        // Replaces Control.Refresh entirely. base is not called, so Control's
        // invalidate-and-update does not happen and only acx runs.
        var pDraw = m_pMDraw;

        if (pDraw != null)
            Module1.acx((TMetaDraw*)pDraw);
    }

    /// <summary>
    ///     Removes all objects from the control
    /// </summary>
    unsafe public void Clear()
    {
        // Forwards to acw, and does nothing without native state.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.acw((TMetaDraw*)pDraw);
        }
    }

    /// <summary>
    ///     Creates a new object of the given type
    /// </summary>
    unsafe public void AddObject(ObjectTypes objType)
    {
        // Passes the type as an int, with a trailing 0, to acv. No handle is returned to the
        // caller.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.acv((TMetaDraw*)pDraw, (int)objType, 0);
        }
    }

    /// <summary>
    ///     Deletes the specified object from the control
    /// </summary>
    unsafe public void RemoveObject(ObjHandle obj)
    {
        // Passes the handle to acu as given.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.acu((TMetaDraw*)pDraw, obj);
        }
    }

    /// <summary>
    ///     Moves the selected objects
    /// </summary>
    unsafe public void ObjMove(ObjMove move)
    {
        // Passes the ObjMove value to acm as an int.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.acm((TMetaDraw*)pDraw, (int)move);
        }
    }

    /// <summary>
    ///     Creates a new link between the objects
    /// </summary>
    unsafe public void CreateLink(ObjHandle objSrc, ObjHandle objDst, LinkType linkType)
    {
        // Source, destination and link type go to acl in that order.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.acl((TMetaDraw*)pDraw, objSrc, objDst, (int)linkType);
        }
    }

    /// <summary>
    ///     Rotates the stored main picture
    /// </summary>
    unsafe public void RotatePicture(RotateType type)
    {
        // The rotation type is narrowed to short for acj.
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.acj((TMetaDraw*)pDraw, (short)type);
        }
    }

    /// <summary>
    ///     Undoes the last MetaDraw action
    /// </summary>
    unsafe public int Undo(int levels)
    {
        // Returns acf's result. levels is narrowed to short, so 70000 would arrive as 4464.
        var pDraw = m_pMDraw;
        int undone;
        if (pDraw != null)
        {
            undone = Module1.acf((TMetaDraw*)pDraw, (short)levels);
        }
        else
        {
            undone = 0;
        }
        return undone;
    }

    /// <summary>
    /// Single-level form, passing 1 to acf.
    /// </summary>
    unsafe public int Undo()
    {
        var pDraw = m_pMDraw;
        int undone;
        if (pDraw != null)
        {
            undone = Module1.acf((TMetaDraw*)pDraw, 1);
        }
        else
        {
            undone = 0;
        }
        return undone;
    }

    /// <summary>
    ///     Redo the UNDOed  command
    /// </summary>
    unsafe public int Redo(int levels)
    {
        // Redoes through ace, with levels narrowed to short the same way as in Undo.
        var pDraw = m_pMDraw;
        int redone;
        if (pDraw != null)
        {
            redone = Module1.ace((TMetaDraw*)pDraw, (short)levels);
        }
        else
        {
            redone = 0;
        }
        return redone;
    }

    /// <summary>
    /// Single-level form, passing 1 to ace.
    /// </summary>
    unsafe public int Redo()
    {
        var pDraw = m_pMDraw;
        int redone;
        if (pDraw != null)
        {
            redone = Module1.ace((TMetaDraw*)pDraw, 1);
        }
        else
        {
            redone = 0;
        }
        return redone;
    }

    /// <summary>
    ///     Returns the number of the objects overlapped by the specified one
    /// </summary>
    unsafe public int ObjectsOverlappedBy(ObjHandle obj, OverlappedFlags options)
    {
        // The options are narrowed to short, and the count from acb is returned; 0 without native
        // state.
        var pDraw = m_pMDraw;
        int overlapped;
        if (pDraw != null)
        {
            overlapped = Module1.acb((TMetaDraw*)pDraw, obj, (short)options);
        }
        else
        {
            overlapped = 0;
        }
        return overlapped;
    }

    /// <summary>
    ///     Re-arranges the objects down, or up in the display window
    /// </summary>
    unsafe public int ArrangeObjects(int delta)
    {
        // delta goes to aca unchanged, and aca's result is returned; 0 without native state.
        var pDraw = m_pMDraw;
        int position;
        if (pDraw != null)
        {
            position = Module1.aca((TMetaDraw*)pDraw, delta);
        }
        else
        {
            position = 0;
        }
        return position;
    }

    public string CreateImageMap(string MapName)
    {
        // Uses PictureSource.Picture as the default source.
        return CreateImageMap(MapName, PictureSource.Picture);
    }

    public int ReadImageMap(object source, string mapName)
    {
        // Uses PictureSource.Picture as the default source.
        return ReadImageMap(source, mapName, PictureSource.Picture);
    }

    /// <summary>
    /// The mask and source go to abz as ints, and abz's result is cast back to ClipboardFormat to
    /// report what was copied. Returns None without native state.
    /// </summary>
    unsafe public ClipboardFormat CopyToClipboard(ClipboardFormat clbrdMask, PictureSource src)
    {
        var pDraw = m_pMDraw;
        ClipboardFormat copiedFormats;
        if (pDraw != null)
        {
            copiedFormats = (ClipboardFormat)Module1.abz((TMetaDraw*)pDraw, (int)clbrdMask, (int)src);
        }
        else
        {
            copiedFormats = ClipboardFormat.None;
        }
        return copiedFormats;
    }

    unsafe public ClipboardFormat CopyToClipboard(ClipboardFormat clbrdMask)
    {
        var pDraw = m_pMDraw;
        ClipboardFormat copiedFormats;
        if (pDraw != null)
        {
            // Uses the raw value 0 as the source when none is given.
            copiedFormats = (ClipboardFormat)Module1.abz((TMetaDraw*)pDraw, (int)clbrdMask, 0);
        }
        else
        {
            copiedFormats = ClipboardFormat.None;
        }
        return copiedFormats;
    }

    /// <summary>
    /// Pastes through aby, with the mask and destination passed as ints.
    /// </summary>
    unsafe public ClipboardFormat PasteFromClipboard(ClipboardFormat clbrdMask, PictureSource dst)
    {
        var pDraw = m_pMDraw;
        ClipboardFormat pastedFormats;
        if (pDraw != null)
        {
            pastedFormats = (ClipboardFormat)Module1.aby((TMetaDraw*)pDraw, (int)clbrdMask, (int)dst);
        }
        else
        {
            pastedFormats = ClipboardFormat.None;
        }
        return pastedFormats;
    }

    unsafe public ClipboardFormat PasteFromClipboard(ClipboardFormat clbrdMask)
    {
        var pDraw = m_pMDraw;
        ClipboardFormat pastedFormats;
        if (pDraw != null)
        {
            // Uses the raw value 2 as the destination when none is given, not the 0 that
            // CopyToClipboard uses.
            pastedFormats = (ClipboardFormat)Module1.aby((TMetaDraw*)pDraw, (int)clbrdMask, 2);
        }
        else
        {
            pastedFormats = ClipboardFormat.None;
        }
        return pastedFormats;
    }

    /// <summary>
    ///     Loads a picture from the specified source
    /// </summary>
    public int LoadPicture(object objData, PictureSource picDst)
    {
        // Uses PictureType.Default as the picture type.
        return LoadPicture(objData, picDst, WELRONEX.MetaDraw.PictureType.Default);
    }

    /// <summary>
    ///     Saves a picture to the specified destination
    /// </summary>
    public void SavePicture(object objData, PictureSource picSrc)
    {
        // Uses PictureType.Default as the picture type.
        SavePicture(objData, picSrc, WELRONEX.MetaDraw.PictureType.Default);
    }

    /// <summary>
    ///     Loads control data from stream/file
    /// </summary>
    public void LoadData(object objSource)
    {
        // Accepts a file path or a Stream. A string opens the file for reading with read sharing,
        // and the method closes it afterwards. A Stream is used as given and left open for the
        // caller. Any other type, and null, is ignored without error.
        if (objSource != null)
        {
            System.IO.Stream? stream;
            var openedHere = false;
            // Only an object whose exact type is string takes the file path. Any other object is
            // tried as a Stream below.
            if (objSource.GetType() == typeof(string))
            {
                // FileMode.Open throws when the file does not exist, so a missing path surfaces as
                // an exception here rather than being ignored.
                stream = new System.IO.FileStream(objSource as string, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                int opened;
                if (stream == null)
                {
                    opened = 0;
                }
                else
                {
                    opened = 1;
                }
                // openedHere becomes true whenever the FileStream constructor returns. It marks
                // the stream as opened by this method, so only such streams are closed below.
                openedHere = opened != 0;
            }
            else
            {
                // The as cast yields null for anything that is not a Stream, and the null check
                // below then skips loading.
                stream = objSource as System.IO.Stream;
            }
            if (stream != null)
            {
                LoadProperties(stream);
                // A stream supplied by the caller is never closed here, so the caller keeps
                // control of its lifetime and position.
                if (openedHere)
                {
                    stream.Close();
                }
            }
        }
    }

    /// <summary>
    /// Same dispatch as LoadData, for writing. A string creates or truncates the file with
    /// FileMode.Create and no sharing, and the method closes it after SaveProperties. A caller's
    /// Stream is written to and left open.
    /// </summary>
    public void SaveData(object objDest)
    {
        if (objDest != null)
        {
            System.IO.Stream? stream;
            var openedHere = false;
            if (objDest.GetType() == typeof(string))
            {
                // FileMode.Create replaces any existing file with an empty one before
                // SaveProperties writes to it.
                stream = new System.IO.FileStream(objDest as string, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                int opened;
                if (stream == null)
                {
                    opened = 0;
                }
                else
                {
                    opened = 1;
                }
                openedHere = opened != 0;
            }
            else
            {
                stream = objDest as System.IO.Stream;
            }
            if (stream != null)
            {
                SaveProperties(stream);
                if (openedHere)
                {
                    stream.Close();
                }
            }
        }
    }

    unsafe public void ExportDC(System.Drawing.Graphics dc)
    {
        if (m_pMDraw != null)
        {
            // GetHdc locks the Graphics until ReleaseHdc. The release is in a finally block so it
            // runs even if abo throws.
            var hdc = dc.GetHdc();
            try
            {
                // The device-context handle is passed to abo as a 32-bit integer.
                Module1.abo((TMetaDraw*)m_pMDraw, hdc.ToInt32());
            }
            finally
            {
                dc.ReleaseHdc(hdc);
            }
        }
    }

    /// <summary>
    /// Overload for callers that already hold a device-context value as an integer; it goes to abo
    /// unchanged.
    /// </summary>
    unsafe public void ExportDC(int dc)
    {
        var pDraw = m_pMDraw;
        if (pDraw != null)
        {
            Module1.abo((TMetaDraw*)pDraw, dc);
        }
    }


    /// <summary>
    /// These virtual callbacks raise the control's events. Each builds fresh event args and calls
    /// the matching raise_ method, which does nothing when no handler is attached.
    /// </summary>
    public virtual void _Scroll()
    {
        raise_Scroll(this, new EventArgs());
    }

    /// <summary>
    /// Wraps the ChangeType in a new ChangeEventArgs.
    /// </summary>
    public virtual void _Change(ChangeType ChangeType)
    {
        raise_Change(this, new ChangeEventArgs(ChangeType));
    }

    /// <summary>
    /// Both hit callbacks pass X and Y into HitObjectEventArgs unchanged.
    /// </summary>
    public virtual void _HitObject(int X, int Y)
    {
        raise_HitObject(this, new HitObjectEventArgs(X, Y));
    }

    /// <summary>
    /// Raises HitObjectDouble rather than HitObject, with the same argument layout.
    /// </summary>
    public virtual void _HitObjectDouble(int X, int Y)
    {
        raise_HitObjectDouble(this, new HitObjectEventArgs(X, Y));
    }

    /// <summary>
    /// State is a ref parameter so that handlers can answer. The current value goes into
    /// HotSpotEventArgs, handlers may change args.State, and the final value is copied back to the
    /// caller. With no handler the caller gets its own value back.
    /// </summary>
    public virtual void _OnHotSpot(int X, int Y, ref HotSpot State)
    {
        var hotSpotEventArgs = new HotSpotEventArgs(X, Y, State);
        raise_OnHotSpot(this, hotSpotEventArgs);
        State = hotSpotEventArgs.State;
    }

    /// <summary>
    /// The same round trip for export: a handler that sets State on the args changes what the
    /// caller finds in State after the call.
    /// </summary>
    public virtual void _Export(int Number, ref ExportState State)
    {
        var exportEventArgs = new ExportEventArgs(Number, State);
        raise_Export(this, exportEventArgs);
        State = exportEventArgs.State;
    }

    /// <summary>
    /// The custom accessors carry MethodImplOptions.Synchronized, which locks on this instance, so
    /// concurrent add and remove calls cannot lose a handler. Delegate.Combine and Remove build a
    /// new delegate each time, so a copy already taken by raise_Scroll is not affected.
    /// </summary>
    public event EventHandler Scroll
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventScroll = (EventHandler)System.Delegate.Combine(_EventScroll, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventScroll = (EventHandler)System.Delegate.Remove(_EventScroll, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_Scroll(object sender, System.EventArgs e)
    {
        // The field is copied to a local before it is tested, so a handler removed on another
        // thread between the test and the call cannot cause a null invocation.
        var handler = _EventScroll;

        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    /// Same synchronized pattern as Scroll, over _EventChange.
    /// </summary>
    public event ChangeEventHandler Change
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventChange = (ChangeEventHandler)System.Delegate.Combine(_EventChange, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventChange = (ChangeEventHandler)System.Delegate.Remove(_EventChange, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_Change(object sender, ChangeEventArgs e)
    {
        // Local copy for the same reason as in raise_Scroll.
        var handler = _EventChange;

        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    /// Same synchronized pattern, over _EventHitObject.
    /// </summary>
    public event HitObjectEventHandler HitObject
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventHitObject = (HitObjectEventHandler)System.Delegate.Combine(_EventHitObject, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventHitObject = (HitObjectEventHandler)System.Delegate.Remove(_EventHitObject, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_HitObject(object sender, HitObjectEventArgs e)
    {
        var handler = _EventHitObject;

        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    /// Separate handler list for double hits, so handlers for single and double hits are never
    /// stored in the same delegate.
    /// </summary>
    public event HitObjectEventHandler HitObjectDouble
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventHitObjectDouble = (HitObjectEventHandler)System.Delegate.Combine(_EventHitObjectDouble, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventHitObjectDouble = (HitObjectEventHandler)System.Delegate.Remove(_EventHitObjectDouble, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_HitObjectDouble(object sender, HitObjectEventArgs e)
    {
        var handler = _EventHitObjectDouble;

        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    /// Same synchronized pattern, over _EventOnHotSpot. Handlers may change the State on the args
    /// they receive.
    /// </summary>
    public event HotSpotEventHandler OnHotSpot
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventOnHotSpot = (HotSpotEventHandler)System.Delegate.Combine(_EventOnHotSpot, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventOnHotSpot = (HotSpotEventHandler)System.Delegate.Remove(_EventOnHotSpot, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_OnHotSpot(object sender, HotSpotEventArgs e)
    {
        // Handlers run in order on the same args object, so a later handler sees and can override
        // the State left by an earlier one.
        var handler = _EventOnHotSpot;

        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    /// Same synchronized pattern, over _EventExport.
    /// </summary>
    public event ExportEventHandler Export
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventExport = (ExportEventHandler)System.Delegate.Combine(_EventExport, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventExport = (ExportEventHandler)System.Delegate.Remove(_EventExport, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_Export(object sender, ExportEventArgs e)
    {
        // As with OnHotSpot, every handler shares one args object, and _Export copies back
        // whatever State the last one left.
        var handler = _EventExport;

        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    /// Declared with the same name as Control.MouseWheel, which it hides. Handlers attached through
    /// a MetaDraw reference are stored in _EventMouseWheel, while handlers attached through a
    /// Control reference go to the base event.
    /// </summary>
    public event MouseEventHandler MouseWheel
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            _EventMouseWheel = (MouseEventHandler)System.Delegate.Combine(_EventMouseWheel, value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            _EventMouseWheel = (MouseEventHandler)System.Delegate.Remove(_EventMouseWheel, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Invokes only the handlers in _EventMouseWheel; handlers on Control's own MouseWheel
        // event are not reached from here.
        var handler = _EventMouseWheel;

        if (handler != null)
            handler(sender, e);
    }
}
