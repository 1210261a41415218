/*
 * A Windows Forms demo that drives a USB relay board through a native stdcall library. Load
 * Devices gets a raw byte buffer from the library, which Devices parses into Device records with
 * the Global byte helpers. Two-byte words are read big-endian, and strings are length-prefixed
 * with one char per byte. The form lists product names and logs every field. Open passes the
 * selected record's Index to the library, and Trigger sends the relay combo index and a duration.
 * Dvcs and the Opened flag are shared by all handlers. Close resets Opened, and Open loads the
 * device list itself when none is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Demo
{
    /// <summary>
    /// Every handler reports through Show_Message, so Msg_List is the only place results and
    /// failures appear.
    /// </summary>
    public class Form1: Form
    {
      #region controls
      private Panel           panel2;
      private Button          Load_Devices;
      private Button          Version;
      private Button          Close_Device;
      private Panel           panel3;
      private TabControl      tabControl1;
      private TabPage         tabPage_Preview;
      private Panel           panel1;
      private RichTextBox     Msg_List;
      private ComboBox        Combo_Device_List;
      private Label label1;
      private ComboBox        Combo_Relay;
      private TextBox         Edit_Duration;
      private Label label4;
      private Label label3;
      private Button          Trigger_Relay;
      private Label label2;
      private Button Open_Device;
      #endregion
      /// <summary>
      /// Holds the last list returned by Relay_Control_Lib.LoadDevices and is null until the first
      /// load. Combo positions match list positions because the combo is filled in list order.
      /// </summary>
      private Devices Dvcs = null;
      /// <summary>
      /// True only after OpenDevice returned true and CloseDevice has not been called since. It is
      /// the only guard against a second open or a close with nothing open.
      /// </summary>
      private bool Opened = false;
      private System.ComponentModel.IContainer components = null;

      public Form1()
      {
        InitializeComponent();
        // Starting at entry 0 means the uint cast in Trigger_Relay_Click always gets an index from
        // 0 to 16, never -1.
        Combo_Relay.SelectedIndex = 0;
      }

      /// <summary>
      /// Copies the current Lines into an array one longer, puts Str last and assigns it back. The
      /// whole text is rewritten on each call, so each call costs more as the log grows.
      /// </summary>
      public void TextBox_Add(string Str)
      {
        string[] Lines = new string[Msg_List.Lines.Length + 1];
        Msg_List.Lines.CopyTo(Lines, 0);
        Lines[Lines.Length - 1] = Str;
        Msg_List.Lines = Lines;
      }

      private void Show_Message(string Msj)
      {
        // Brings the first tab page, which holds Msg_List, to the front so the new line is
        // visible.
        if (tabControl1.SelectedIndex != 0) tabControl1.SelectedIndex = 0;
        TextBox_Add(Msj);
      }

      private void Version_Click(object sender, EventArgs e)
      {
        Show_Message(Relay_Control_Lib.Version());
      }

      private void Load_Devices_Click(object sender, EventArgs e)
      {
        // The reload happens before the close, so the device list is replaced even if a device is
        // open. After the close, Opened is false and the next open uses the new list.
        Dvcs = Relay_Control_Lib.LoadDevices();
        Close_Device_Click(null, null);
        Combo_Device_List.Items.Clear();
        if (Dvcs.Count() > 0)
        {
          for (int i = 0; i < Dvcs.Count(); i++)
          {
            Combo_Device_List.Items.Add(Dvcs[i].Product_Name);
            Show_Message("Index          : " + Dvcs[i].Index.ToString());
            Show_Message("Vendor_ID      : " + Dvcs[i].Vendor_ID.ToString());
            Show_Message("Product_ID     : " + Dvcs[i].Product_ID.ToString());
            Show_Message("Version_Number : " + Dvcs[i].Version_Number.ToString());
            // Vendor_Name goes through ToBytes(string), which keeps the low byte of each char, and
            // is then decoded with the system default code page. The other strings are shown
            // exactly as parsed.
            Show_Message("Vendor_Name    : " + System.Text.Encoding.Default.GetString(Global.ToBytes(Dvcs[i].Vendor_Name)));
            Show_Message("Product_Name   : " + Dvcs[i].Product_Name);
            Show_Message("Serial_Number  : " + Dvcs[i].Serial_Number);
            Show_Message("--------------------------------------------------------------------");
          }
          // A valid selection is what Open_Device_Click uses to pick the record whose Index is
          // opened.
          Combo_Device_List.SelectedIndex = 0;
        }
        else Show_Message("Cihaz bulunamadı!");
      }

      /// <summary>
      /// Makes sure a list and a selection exist, then opens the device if it is not already open.
      /// If the reload still finds nothing, the combo stays empty and the method returns.
      /// </summary>
      private void Open_Device_Click(object sender, EventArgs e)
      {
        // Loading here lets Open or Trigger work without pressing Load Devices first.
        // Load_Devices_Click also closes any open device.
        if (Dvcs == null || Dvcs.Count() == 0)
        {
          Opened = false;
          Load_Devices_Click(null, null);
        }
        if (Combo_Device_List.SelectedIndex < 0)
        {
          Opened = false;
          if (Combo_Device_List.Items.Count > 0)
            Combo_Device_List.SelectedIndex = 0;
          else return;
        }
        // The assignment inside the condition stores the native result in Opened. A failed open
        // leaves it false, so the next click tries again.
        if (!Opened)
        {
          // Passes the Index field read from the device buffer, not the combo position.
          if ((Opened = Relay_Control_Lib.OpenDevice(Dvcs[Combo_Device_List.SelectedIndex].Index)) == true)
            Show_Message("Cihaz ile bağlantı kuruldu.");
          else Show_Message("Cihaz ile bağlantı kurulamadı!");
        }
      }

      /// <summary>
      /// Does nothing unless Opened is set, so the calls from Load and from a changed selection
      /// never reach the native CloseDevice without an open device.
      /// </summary>
      private void Close_Device_Click(object sender, EventArgs e)
      {
        if (Opened)
        {
          Relay_Control_Lib.CloseDevice();
          Opened = false;
          Show_Message("Cihaz kapatıldı.");
        }
      }

      private void Combo_Device_List_SelectionChangeCommitted(object sender, EventArgs e)
      {
        // Picking another board closes the open device. The next open or trigger then opens the
        // new selection.
        Close_Device_Click(null, null);
      }

      /// <summary>
      /// Open_Device_Click opens the selected board if needed. The trigger call follows whatever
      /// its outcome, and only the native result decides the message.
      /// </summary>
      private void Trigger_Relay_Click(object sender, System.EventArgs e)
      {
        Open_Device_Click(null, null);
        // The combo box index is sent as the relay number. Index 0 is the "all relays" entry, and
        // 1 to 16 are the single relays. Non-numeric or negative duration text is reported and
        // nothing is sent.
        uint Duration;
        // TryParse accepts 0 to 4294967295 and allows surrounding whitespace. The default text
        // "1000" sends 1000, which the form labels as milliseconds.
        if (!UInt32.TryParse(Edit_Duration.Text, out Duration))
          Show_Message("Geçersiz süre!");
        else if (Relay_Control_Lib.Trigger_Relay((uint)Combo_Relay.SelectedIndex, Duration))
          Show_Message("İşlem başarılı.");
        else Show_Message("İşlem başarısız!");
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
        if (disposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }

      #region Windows Form Designer generated code




      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.Combo_Relay = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Combo_Device_List = new System.Windows.Forms.ComboBox();
            this.Load_Devices = new System.Windows.Forms.Button();
            this.Version = new System.Windows.Forms.Button();
            this.Close_Device = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_Preview = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Msg_List = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Trigger_Relay = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Edit_Duration = new System.Windows.Forms.TextBox();
            this.Open_Device = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_Preview.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.Edit_Duration);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.Trigger_Relay);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.Combo_Relay);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.Combo_Device_List);
            this.panel2.Controls.Add(this.Load_Devices);
            this.panel2.Controls.Add(this.Open_Device);
            this.panel2.Controls.Add(this.Version);
            this.panel2.Controls.Add(this.Close_Device);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1020, 144);
            this.panel2.TabIndex = 68;
            // 
            // Combo_Relay
            // 
            this.Combo_Relay.DisplayMember = "0";
            this.Combo_Relay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo_Relay.FormattingEnabled = true;
            this.Combo_Relay.ItemHeight = 13;
            this.Combo_Relay.Items.AddRange(new object[] {
            "Tüm Röleler",
            "1.Relay",
            "2.Relay",
            "3.Relay",
            "4.Relay",
            "5.Relay",
            "6.Relay",
            "7.Relay",
            "8.Relay",
            "9.Relay",
            "10.Relay",
            "11.Relay",
            "12.Relay",
            "13.Relay",
            "14.Relay",
            "15.Relay",
            "16.Relay"});
            this.Combo_Relay.Location = new System.Drawing.Point(763, 16);
            this.Combo_Relay.MaxDropDownItems = 17;
            this.Combo_Relay.Name = "Combo_Relay";
            this.Combo_Relay.Size = new System.Drawing.Size(97, 21);
            this.Combo_Relay.TabIndex = 79;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 78;
            this.label1.Text = "Device List:";
            // 
            // Combo_Device_List
            // 
            this.Combo_Device_List.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo_Device_List.FormattingEnabled = true;
            this.Combo_Device_List.Location = new System.Drawing.Point(83, 19);
            this.Combo_Device_List.Name = "Combo_Device_List";
            this.Combo_Device_List.Size = new System.Drawing.Size(121, 21);
            this.Combo_Device_List.TabIndex = 77;
            this.Combo_Device_List.SelectionChangeCommitted += new System.EventHandler(this.Combo_Device_List_SelectionChangeCommitted);
            // 
            // Load_Devices
            // 
            this.Load_Devices.AutoSize = true;
            this.Load_Devices.Location = new System.Drawing.Point(214, 18);
            this.Load_Devices.Name = "Load_Devices";
            this.Load_Devices.Size = new System.Drawing.Size(100, 23);
            this.Load_Devices.TabIndex = 68;
            this.Load_Devices.Text = "Load Devices";
            this.Load_Devices.UseVisualStyleBackColor = true;
            this.Load_Devices.Click += new System.EventHandler(this.Load_Devices_Click);
            // 
            // Version
            // 
            this.Version.AutoSize = true;
            this.Version.Location = new System.Drawing.Point(561, 18);
            this.Version.Name = "Version";
            this.Version.Size = new System.Drawing.Size(100, 23);
            this.Version.TabIndex = 64;
            this.Version.Text = "Version";
            this.Version.UseVisualStyleBackColor = true;
            this.Version.Click += new System.EventHandler(this.Version_Click);
            // 
            // Close_Device
            // 
            this.Close_Device.AutoSize = true;
            this.Close_Device.Location = new System.Drawing.Point(441, 18);
            this.Close_Device.Name = "Close_Device";
            this.Close_Device.Size = new System.Drawing.Size(100, 23);
            this.Close_Device.TabIndex = 62;
            this.Close_Device.Text = "Close Device";
            this.Close_Device.UseVisualStyleBackColor = true;
            this.Close_Device.Click += new System.EventHandler(this.Close_Device_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 144);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1020, 357);
            this.panel3.TabIndex = 69;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_Preview);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1020, 357);
            this.tabControl1.TabIndex = 63;
            // 
            // tabPage_Preview
            // 
            this.tabPage_Preview.Controls.Add(this.panel1);
            this.tabPage_Preview.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Preview.Name = "tabPage_Preview";
            this.tabPage_Preview.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Preview.Size = new System.Drawing.Size(1012, 331);
            this.tabPage_Preview.TabIndex = 2;
            this.tabPage_Preview.Text = "Preview";
            this.tabPage_Preview.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Msg_List);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1006, 325);
            this.panel1.TabIndex = 65;
            // 
            // Msg_List
            // 
            this.Msg_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Msg_List.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Msg_List.Location = new System.Drawing.Point(0, 0);
            this.Msg_List.Name = "Msg_List";
            this.Msg_List.Size = new System.Drawing.Size(1006, 325);
            this.Msg_List.TabIndex = 0;
            this.Msg_List.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(713, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 80;
            this.label2.Text = "Relay";
            // 
            // Trigger_Relay
            // 
            this.Trigger_Relay.AutoSize = true;
            this.Trigger_Relay.Location = new System.Drawing.Point(763, 75);
            this.Trigger_Relay.Name = "Trigger_Relay";
            this.Trigger_Relay.Size = new System.Drawing.Size(97, 23);
            this.Trigger_Relay.TabIndex = 81;
            this.Trigger_Relay.Text = "Trigger Relay";
            this.Trigger_Relay.UseVisualStyleBackColor = true;
            this.Trigger_Relay.Click += new System.EventHandler(this.Trigger_Relay_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(713, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 82;
            this.label3.Text = "Duration";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(867, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 13);
            this.label4.TabIndex = 83;
            this.label4.Text = "milisaniye";
            // 
            // Edit_Duration
            // 
            this.Edit_Duration.Location = new System.Drawing.Point(763, 49);
            this.Edit_Duration.Name = "Edit_Duration";
            this.Edit_Duration.Size = new System.Drawing.Size(100, 20);
            this.Edit_Duration.TabIndex = 80;
            this.Edit_Duration.Text = "1000";
            // 
            // Open_Device
            // 
            this.Open_Device.AutoSize = true;
            this.Open_Device.Location = new System.Drawing.Point(335, 18);
            this.Open_Device.Name = "Open_Device";
            this.Open_Device.Size = new System.Drawing.Size(100, 23);
            this.Open_Device.TabIndex = 65;
            this.Open_Device.Text = "Open Device";
            this.Open_Device.UseVisualStyleBackColor = true;
            this.Open_Device.Click += new System.EventHandler(this.Open_Device_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1020, 501);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "Form1";
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_Preview.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

  /// <summary>
  /// One record from the device buffer, with fields in the order they are read.
  /// </summary>
  public class Device
  {
    public UInt16 Index;
    public UInt16 Vendor_ID;
    public UInt16 Product_ID;
    public UInt16 Version_Number;
    public string Vendor_Name;
    public string Product_Name;
    public string Serial_Number;
  }

  /// <summary>
  /// A list that fills itself from the raw buffer returned by the native LoadDevices.
  /// </summary>
  public class Devices : List<Device>
  {
    /// <summary>
    /// Appends a blank Device and returns it so the caller can fill it in place.
    /// </summary>
    public Device Add()
    {
      base.Add(new Device());
      return this[Count - 1];
    }

    /// <summary>
    /// Each Get_ call removes what it reads from the front of the array, and the loop ends when the
    /// array is empty. A record is four big-endian words followed by three length-prefixed strings.
    /// The array is replaced on each read, so the caller's array is left as it was.
    /// </summary>
    public void LoadDevices(byte[] Device_Data)
    {
      Clear();
      while (Device_Data.Length > 0)
      {
        Device New_Dvc = Add();
        New_Dvc.Index          = Get_Word(ref Device_Data);
        New_Dvc.Vendor_ID      = Get_Word(ref Device_Data);
        New_Dvc.Product_ID     = Get_Word(ref Device_Data);
        New_Dvc.Version_Number = Get_Word(ref Device_Data);
        New_Dvc.Vendor_Name    = Get_String(ref Device_Data);
        New_Dvc.Product_Name   = Get_String(ref Device_Data);
        New_Dvc.Serial_Number  = Get_String(ref Device_Data);
      }
    }

    /// <summary>
    /// Two bytes are read high byte first: 0x01,0x02 gives 258. If fewer than two bytes are left,
    /// they are dropped and 0 is returned, which ends the parse loop.
    /// </summary>
    private UInt16 Get_Word(ref byte[] B)
    {
      UInt16 Result;
      if (B.Length > 1) 
      {
        Result = (UInt16)Global.Veri_Sayisal(B, 0, 2);
        Global.DeleteBytes(ref B, 0, 2);
      }
      else
      {
        Result = 0;
        B = new byte[0];
      }
      return Result;
    }

    /// <summary>
    /// Reads a two-byte length and then that many bytes, one char each. For example, 00 03 41 42 43
    /// gives "ABC" and consumes five bytes. A length of 0 gives an empty string.
    /// </summary>
    private string Get_String(ref byte[] B)
    {
      ushort Len = Get_Word(ref B);
      string Result;
      if (Len > 0)
      {
        Result = Global.ToString(Global.From(B, Len));
        Global.DeleteBytes(ref B, 0, Len);
      }
      else 
      {
        Result = "";
      }
      return Result;
    }

  }

  /// <summary>
  /// Thin managed wrappers over the library's stdcall exports. Only _Trigger_Relay is public, so
  /// the other exports are reached through the wrappers.
  /// </summary>
  public class Relay_Control_Lib
  {
    private const string DLL_NAME = "Relay_Control_USB_Lib.dll";

    [DllImport(DLL_NAME, EntryPoint = "Version", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern UInt32 _Version();

    [DllImport(DLL_NAME, EntryPoint = "OpenDevice", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool   _OpenDevice(UInt32 Device_Index);

    [DllImport(DLL_NAME, EntryPoint = "CloseDevice", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern void   _CloseDevice();

    /// <summary>
    /// The native side sets Device_Data to a buffer and Size to its byte count. The bool result
    /// says whether any data was returned.
    /// </summary>
    [DllImport(DLL_NAME, EntryPoint = "LoadDevices", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    private static extern bool   _LoadDevices(ref IntPtr Device_Data, out int Size);

    [DllImport(DLL_NAME, EntryPoint = "Trigger_Relay", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool _Trigger_Relay(uint Relay_Num, uint Duration);

    public static string Version()
    { 
      UInt32 Ver = _Version();
      return (Ver >> 24 & 0xFF) + "." + (Ver >> 16 & 0xFF) + "." + (Ver >> 8 & 0xFF) + "." + (Ver & 0xFF);
    }

    public static bool OpenDevice(UInt32 Device_Index)
    { 
      return _OpenDevice(Device_Index); 
    }

    public static void CloseDevice()
    { 
      _CloseDevice(); 
    }

    public static bool Trigger_Relay(UInt32 Relay_Num, UInt32 Duration)
    {
      return _Trigger_Relay(Relay_Num, Duration);
    }

    /// <summary>
    /// Returns an empty list when the native call fails, never null, so the form can call Count()
    /// directly.
    /// </summary>
    public static Devices LoadDevices()
    {
      int N;
      IntPtr pBuf = IntPtr.Zero;
      Devices Dvcs = new Devices();
      if (_LoadDevices(ref pBuf, out N)) 
      {
        unsafe 
        {
          // Copies N bytes from native memory into a managed array, and parsing works only on that
          // copy.
          byte [] Result = Global.ToBytes((byte*)pBuf, N);
          Dvcs.LoadDevices(Result);
        }
      }
      return Dvcs;
    }
    
  }

  /// <summary>
  /// Byte helpers used for parsing. Strings map one char to one byte, and multi-byte numbers are
  /// read big-endian.
  /// </summary>
  class Global
  {
    /// <summary>
    /// Each byte becomes the char with the same code, so 0xE7 gives U+00E7. No code page is
    /// applied.
    /// </summary>
    public unsafe static string ToString(byte* Bytes, int Count)
    {
      int i; string Result = "";
      for (i = 0; i < Count; i++)
        Result = Result +((char)(Bytes[i]));
      return Result;
    }

    public static string ToString(byte[] Bytes, int Count)
    {
      int i; string Result = "";
      for (i = 0; i < Count; i++)
        Result = Result + ((char)(Bytes[i]));
      return Result;
    }

    public static string ToString(byte[] Bytes)
    {
      return ToString(Bytes, Bytes.Length);
    }

    public static byte[] From(byte[] Bytes, int Count)
    {
      int i; byte[] Result = new byte[Count];
      for (i = 0; i < Count; i++)
        Result[i] = Bytes[i];
      return Result;
    }

    public unsafe static byte[] ToBytes(byte* Bytes, int Count)
    {
      int i; byte[] Result = new byte[Count];
      for (i = 0; i < Count; i++)
        Result[i] = Bytes[i];
      return Result;
    }

    /// <summary>
    /// Copies Value's bytes in memory order, which is low byte first on little-endian machines.
    /// 0x0102 with Count 2 gives {0x02,0x01}. A Count outside 1 to 8 becomes 8.
    /// </summary>
    public unsafe static byte[] ToBytes(ulong Value, int Count)
    {
      const int LongLen = 8;
      int i; byte* Values; byte[] Result;
      if (Count > LongLen || Count < 1) Count = LongLen;
      Values = (byte*)&Value;
      Result = new byte[Count];
      for (i = 0; i < Count; i++)
        Result[i] = Values[i];
      return Result;
    }

    /// <summary>
    /// The byte cast keeps the low 8 bits of each char, so U+015F becomes 0x5F. The += on a
    /// zero-filled array acts as a plain store.
    /// </summary>
    public static byte[] ToBytes(string Str)
    {
      int i; byte[] Result = new byte[Str.Length];
      for (i = 0; i < Str.Length; i++)
        Result[i] += ((byte)(Str[i]));
      return Result;
    }

    public static byte[] ToBytes(string Str, char Seperator)
    {
      // Splits on '.' and parses each part with Convert.ToByte, so "1.2.3" gives {1,2,3}. A part
      // outside 0 to 255 throws.
      string[] SubOct = Str.Split('.'); int i; byte[] Result = new byte[SubOct.Length];
      for (i = 0; i < SubOct.Length; i++) Result[i] += Convert.ToByte(SubOct[i]);
      return Result;
    }

    public static void FillBytes(byte[] Bytes, byte B)
    {
      for (int i = 0; i < Bytes.Length; i++) Bytes[i] = B;
    }

    /// <summary>
    /// Copies up to the shorter of the two lengths.
    /// </summary>
    public static void CopyBytes(byte[] Dest, byte[] Source)
    {
      for (int i = 0; i < Source.Length; i++)
      {
        if (i >= Dest.Length) break;
        Dest[i] = Source[i];
      }
    }

    public static void CopyBytes(byte[] Dest, byte[] Source, int Source_Poz, int Miktar)
    {
      int i = 0;
      while (Miktar > 0)
      {
        // Stops at whichever array ends first, so Miktar is only an upper bound.
        if (i >= Dest.Length || Source_Poz >= Source.Length) break;
        Dest[i++] = Source[Source_Poz++]; Miktar--;
      }
    }

    // we must sent the source poz to copy
    public static void CopyBytes(byte[] Dest, byte[] Source, int Dest_Poz, int Source_Poz, int Miktar)
    {
      while (Miktar > 0)
      {
        if (Dest_Poz >= Dest.Length || Source_Poz >= Source.Length) break;
        Dest[Dest_Poz++] = Source[Source_Poz++]; Miktar--;
      }
    }

    /// <summary>
    /// Only Dest is bounds-checked, so the caller must make sure Source has Source_Poz + Miktar
    /// readable bytes.
    /// </summary>
    public unsafe static void CopyBytes(byte[] Dest, byte* Source, int Source_Poz, int Miktar)
    {
      int i = 0;
      while (Miktar > 0)
      {
        if (i >= Dest.Length) break;
        Dest[i++] = Source[Source_Poz++]; Miktar--;
      }
    }

    public unsafe static void CopyBytes(byte[] Dest, byte* Source, int Dest_Poz, int Source_Poz, int Miktar)
    {
      while (Miktar > 0)
      {
        if (Dest_Poz >= Dest.Length) break; 
        Dest[Dest_Poz++] = Source[Source_Poz++]; Miktar--;
      }
    }

    /// <summary>
    /// "Count" kadar karekter (byte) ayir
    /// </summary>
    /// <param name="Count">Kac karekter ayirilacak</param>
    /// <param name="Dolgu">Hangi karekter</param>
    /// <returns>Ayrilan karekterler</returns>
    public static byte[] NewBytes(int Count, char Dolgu)
    {
      return ToBytes(new string(Dolgu, Count));
    }

    /// <summary>
    /// "Count" kadar byte ayir
    /// </summary>
    /// <param name="Count">Kac byte ayirilacak</param>
    /// <param name="Dolgu">Hangi byte</param>
    /// <returns>Ayrilan bayt</returns>
    public static byte[] NewBytes(int Count, byte Dolgu)
    {
      return ToBytes(new string((char)Dolgu, Count));
    }

    /// <summary>
    /// A negative Poz becomes 0, and Miktar is trimmed to what is left. With length 5, Poz 3 and
    /// Miktar 10, two bytes are returned.
    /// </summary>
    public static byte[] GetBytes(byte[] Source, int Poz, int Miktar)
    {
      if (Source.Length > 0)
      {
        if (Poz < 0) Poz = 0;
        if (Miktar < 1) return new byte[0];
        if (Poz + Miktar > Source.Length) Miktar = Source.Length - Poz;
        byte[] Result = new byte[Miktar];
        CopyBytes(Result, Source, Poz, Miktar);
        return Result;
      }
      else return new byte[0];
    }

    public unsafe static byte[] GetBytes(byte* Source, int Poz, int Miktar)
    {
      if (Poz < 0) Poz = 0;
      // Returns null here, while the array overload returns an empty array. The pointer
      // Veri_Sayisal clamps its length to at least 1, so it never gets null.
      if (Miktar < 1) return null;
      byte[] Result = new byte[Miktar];
      CopyBytes(Result, Source, Poz, Miktar);
      return Result;
    }

    /// <summary>
    /// Verilen Dynamic Array'in boyunu ayarla
    /// </summary>
    /// <param name="Dynamic_Array">Boyu ayarlanacak Dynamic Array</param>
    /// <param name="New_Size">Yeni boyu</param>
    /// <returns>O anki Dynamic_Array.Size degeri</returns>
    public static int SetLength(ref byte[] Dynamic_Array, int New_Size)
    {
      // Copies the old contents and then reallocates. Shrinking truncates, and growing pads with
      // zeros, so {1,2,3} at size 5 becomes {1,2,3,0,0}.
      byte[] Old_Data = GetBytes(Dynamic_Array, 0, Dynamic_Array.Length);
      Dynamic_Array = new byte[New_Size];
      CopyBytes(Dynamic_Array, Old_Data, 0, New_Size);
      return Dynamic_Array.Length;
    }

    /// <summary>
    /// Verilen Dynamic_Array'dan baştan itibaren "Miktar" kadar bytes sil.
    /// Dynamic_Array.length'i silinen miktar kadar azaltılır.
    /// </summary>
    /// <param name="Dynamic_Array">Bytes Silinecek DynamicArray</param>
    /// <param name="Poz">Silinmeye başlanacak nokta</param>
    /// <param name="Miktar">Silinecek miktar</param>
    /// <returns>Bytes silindikten sonraki kalan Dynamic_Array'in boyu</returns>
    public static int DeleteBytes(ref byte[] Dynamic_Array, int Poz, int Miktar)
    {
      byte[] Dummy;
      // For {10,20,30,40,50}, Poz 1 and Miktar 2 give {10,40,50}. If the range runs past the end,
      // the array is cut at Poz: Poz 3 and Miktar 5 give {10,20,30}.
      if (Dynamic_Array.Length < 1 || Miktar < 1) return Dynamic_Array.Length;
      if (Poz + Miktar <= Dynamic_Array.Length)
      {
        // Dummy starts at length Poz and is then resized to the final length before both copies.
        Dummy = new byte[Poz];
        SetLength(ref Dummy, Dynamic_Array.Length - Miktar);
        CopyBytes(Dummy, Dynamic_Array, 0, 0, Poz);
        CopyBytes(Dummy, Dynamic_Array, Poz, Poz + Miktar, Dynamic_Array.Length - (Poz + Miktar));
        Dynamic_Array = new byte[Dummy.Length];
        CopyBytes(Dynamic_Array, Dummy, 0, 0, Dummy.Length);
      }
      else SetLength(ref Dynamic_Array, Poz);
      return Dynamic_Array.Length;
    }

    public static int AddBytes(ref byte[] Bytes, byte[] Eklenen)
    {
      if (Eklenen.Length > 0)
      {
        int Old_Size = Bytes.Length;
        // Grows first so the appended bytes are written from the old end onward.
        SetLength(ref Bytes, Bytes.Length + Eklenen.Length);
        CopyBytes(Bytes, Eklenen, Old_Size, 0, Eklenen.Length);
      }
      return Bytes.Length;
    }

    public static int AddByte(ref byte[] Bytes, byte Eklenen)
    {
      SetLength(ref Bytes, Bytes.Length + 1);
      Bytes[Bytes.Length - 1] = Eklenen;
      return Bytes.Length;
    }

    /// <summary>
    /// Byte Array (Sayısal Byte Dizisi - Dynamic Array) haline getirilen sayısal değerleri
    /// iki byte'lık küçük bir değere dönüştürür.
    /// </summary>
    /// <param name="Veri">Sayıya dönüştürülecek verinin geldiği Byte Dizisi</param>
    /// <param name="Poz">Sayıya dönüştürülecek verinin Byte Dizisi içindeki pozisyonu</param>
    /// <returns>Sayıya dönüştürülmüş Dizi İçeriği</returns>
    public static UInt64 Veri_Sayisal(byte[] Veri, int Poz, int Uzunluk)
    {
      int i;
      UInt64 Result = 0;
      for (i = 0; i < Uzunluk; i++)
        if (Poz + i < Veri.Length) Result = Result << 8 | Veri[Poz + i];
      return Result;
    }

    public unsafe static UInt64 Veri_Sayisal(byte* Veri, int Poz, int Uzunluk)
    {
      byte[] Result; int i; UInt64 Var = 0;
      if (Poz < 0) Poz = 0;
      // Clamping to 1 to 8 bytes keeps the result within UInt64.
      if (Uzunluk > 8) Uzunluk = 8; else if (Uzunluk < 1) Uzunluk = 1;
      Result = GetBytes(Veri, Poz, Uzunluk);
      if (Result.Length > 0)
        for (i = 0; i < Uzunluk; i++)
          Var = Var << 8 | Result[i];
      return Var;
    }

    /// <summary>
    /// Byte Array (Sayısal Byte Dizisi - Dynamic Array) haline getirilen Boolean değerleri
    /// MySQL'deki Boolean değere dönüştürür.
    /// </summary>
    /// <param name="Veri">MySQL'e kaydedilecek data</param>
    /// <returns>MySQL'e kaydetmek için gerkli dönüştürülmüş data</returns>
    public static byte[] Mantiksal_Veri(bool Veri)
    {
      byte[] Result = new byte[1];
      // Convert.ToByte gives 1 for true and 0 for false.
      Result[0] = Convert.ToByte(Veri);
      return Result;
    }

    public static bool Veri_Mantiksal(byte[] Veri, int Poz)
    {
      // Any nonzero byte is true, and a position outside the array gives false.
      if (Poz >= 0 && Poz < Veri.Length) return Convert.ToBoolean(Veri[Poz]);
      else return false;
    }

    public unsafe static bool Veri_Mantiksal(byte* Veri, int Poz)
    {
      if (Poz > -1) return Convert.ToBoolean(Veri[Poz]);
      else return false;
    }

    public static int Veri_Int (byte[] Veri, int Poz)
    {
      // Four bytes are read big-endian and then cast. In the default unchecked context, 0xFFFFFFFF
      // becomes -1.
      return (int)Veri_Sayisal(Veri, Poz, 4);
    }

    public unsafe static int Veri_Int(byte* Veri, int Poz)
    {
      return (int)Veri_Sayisal(Veri, Poz, 4);
    }
  }

  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      // Blocks until Form1 closes, running the message loop that dispatches all of the handlers.
      Application.Run(new Form1());
    }
    
  }

}
