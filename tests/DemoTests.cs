/*
 * Drives Form1 without showing it: each test sets the board list through the RELAY_USB_BOARDS
 * environment variable, calls the form's private button handlers by reflection and checks the text
 * collected in its log box. xUnit builds a new instance for each test, so every test starts with a
 * fresh form, and Dispose resets the shared environment afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Demo;
using Xunit;

namespace Relay.Tests
{
  /// <summary>
  /// Form1 is created, not shown; its private click handlers are called as its buttons call them,
  /// and the log box Msg_List is read. The stand-in library's boards come from RELAY_USB_BOARDS.
  /// </summary>
  public class DemoTests : IDisposable
  {
    /// <summary>
    /// Records are split by ';' and fields by ':'; the first record gives hex ids and the second
    /// decimal ones, so both list Vendor_ID 5824 (0x16C0) and Product_ID 1503 (0x05DF), and version
    /// 0x0102 shows as 258.
    /// </summary>
    private const string Two_Boards = "0x16C0:0x05DF:0x0102:Vendor A:Relay16:SN-1;5824:1503:3:Vendor B:Relay8:SN-2";
    private readonly Form1 Form = new Form1();

    /// <summary>
    /// Both handler arguments are null, and the whole log text is returned, so assertions use
    /// EndsWith or Contains on everything logged since the form was built.
    /// </summary>
    private string Click(string Handler)
    {
      typeof(Form1).GetMethod(Handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { null, null });
      return Field<RichTextBox>("Msg_List").Text;
    }

    private T Field<T>(string Name)
    {
      // GetField returns null for a wrong name, so a misspelled field name fails with a
      // NullReferenceException rather than an assertion message.
      return (T)typeof(Form1).GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
    }

    public void Dispose()
    {
      // The board is closed before the form is disposed, and the variable is cleared so the next
      // test starts with no boards.
      Click("Close_Device_Click");
      Form.Dispose();
      Environment.SetEnvironmentVariable("RELAY_USB_BOARDS", null);
    }

    [Fact]
    public void Version_shows_the_library_version_as_a_b_c_d()
    {
      Assert.Equal("1.2.3.4", Click("Version_Click"));
    }

    [Fact]
    public void Load_Devices_lists_every_board_or_says_none_is_found()
    {
      // With the variable unset, no board is listed.
      Assert.Equal("Cihaz bulunamadı!", Click("Load_Devices_Click"));

      Environment.SetEnvironmentVariable("RELAY_USB_BOARDS", Two_Boards);
      string Log = Click("Load_Devices_Click");
      foreach (string Line in new[] {
        "Index          : 0", "Vendor_ID      : 5824", "Product_ID     : 1503", "Version_Number : 258",
        "Vendor_Name    : Vendor A", "Product_Name   : Relay16", "Serial_Number  : SN-1",
        "Index          : 1", "Version_Number : 3", "Vendor_Name    : Vendor B", "Product_Name   : Relay8", "Serial_Number  : SN-2" })
        Assert.Contains(Line + "\n", Log);
      ComboBox Device_List = Field<ComboBox>("Combo_Device_List");
      // The combo box lists product names in record order, and the first one is selected.
      Assert.Equal(new object[] { "Relay16", "Relay8" }, Device_List.Items.Cast<object>());
      Assert.Equal(0, Device_List.SelectedIndex);
    }

    [Fact]
    public void Open_Device_connects_and_Close_Device_closes()
    {
      Environment.SetEnvironmentVariable("RELAY_USB_BOARDS", Two_Boards);
      Assert.EndsWith("\nCihaz ile bağlantı kuruldu.", Click("Open_Device_Click"));
      Assert.EndsWith("\nCihaz ile bağlantı kuruldu.\nCihaz kapatıldı.", Click("Close_Device_Click"));
    }

    [Fact]
    public void Choosing_another_board_closes_the_open_one()
    {
      Environment.SetEnvironmentVariable("RELAY_USB_BOARDS", Two_Boards);
      Click("Open_Device_Click");
      Field<ComboBox>("Combo_Device_List").SelectedIndex = 1;
      Click("Combo_Device_List_SelectionChangeCommitted");
      // The second connect message shows that the commit closed the board and that opening it
      // again reconnects.
      Assert.EndsWith("\nCihaz ile bağlantı kuruldu.\nCihaz kapatıldı.\nCihaz ile bağlantı kuruldu.", Click("Open_Device_Click"));
    }

    [Fact]
    public void Trigger_Relay_succeeds_on_an_open_board_and_fails_with_none()
    {
      Assert.EndsWith("Cihaz bulunamadı!\nİşlem başarısız!", Click("Trigger_Relay_Click"));

      Environment.SetEnvironmentVariable("RELAY_USB_BOARDS", Two_Boards);
      Field<ComboBox>("Combo_Relay").SelectedIndex = 16;
      // The trigger connects to the board itself before it acts, as the connect message shows.
      Assert.EndsWith("\nCihaz ile bağlantı kuruldu.\nİşlem başarılı.", Click("Trigger_Relay_Click"));

      Field<TextBox>("Edit_Duration").Text = "";
      // An empty duration is rejected after the earlier success, which stays in the log.
      Assert.EndsWith("\nİşlem başarılı.\nGeçersiz süre!", Click("Trigger_Relay_Click"));
    }
  }
}
