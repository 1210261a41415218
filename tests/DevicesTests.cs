/*
 * Checks how Devices parses a byte buffer into Device records, each read with big-endian 16-bit
 * fields.
 */
using Demo;
using Xunit;

// The WinForms forms and the stand-ins' state are shared by the whole test run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Relay.Tests
{
  public class DevicesTests
  {
    [Fact]
    public void Two_records_give_two_devices_read_big_endian()
    {
      Devices Dvcs = new Devices();
      // Each record holds an index, vendor id, product id and version as two-byte words, then
      // vendor, product and serial names, each prefixed by a two-byte length: 00 02 'V' 'A' gives
      // "VA", and 00 00 gives "".
      Dvcs.LoadDevices(new byte[] {
        0x00, 0x00, 0x16, 0xC0, 0x05, 0xDF, 0x01, 0x02,
        0x00, 0x02, (byte)'V', (byte)'A', 0x00, 0x01, (byte)'P', 0x00, 0x03, (byte)'S', (byte)'N', (byte)'1',
        0x00, 0x01, 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC,
        0x00, 0x00, 0x00, 0x02, (byte)'Q', (byte)'R', 0x00, 0x00 });

      Assert.Equal(2, Dvcs.Count);
      Assert.Equal(new object[] { (ushort)0, (ushort)0x16C0, (ushort)0x05DF, (ushort)0x0102, "VA", "P", "SN1" },
        new object[] { Dvcs[0].Index, Dvcs[0].Vendor_ID, Dvcs[0].Product_ID, Dvcs[0].Version_Number,
                       Dvcs[0].Vendor_Name, Dvcs[0].Product_Name, Dvcs[0].Serial_Number });
      Assert.Equal(new object[] { (ushort)1, (ushort)0x1234, (ushort)0x5678, (ushort)0x9ABC, "", "QR", "" },
        new object[] { Dvcs[1].Index, Dvcs[1].Vendor_ID, Dvcs[1].Product_ID, Dvcs[1].Version_Number,
                       Dvcs[1].Vendor_Name, Dvcs[1].Product_Name, Dvcs[1].Serial_Number });
    }

    [Fact]
    public void A_buffer_ending_inside_the_words_still_gives_that_record()
    {
      Devices Dvcs = new Devices();
      // The buffer stops after index 7 and one byte of the vendor word; the record is still added,
      // with zero ids and empty names.
      Dvcs.LoadDevices(new byte[] { 0x00, 0x07, 0x16 });

      Device Dvc = Assert.Single(Dvcs);
      Assert.Equal(7, Dvc.Index);
      Assert.Equal(0, Dvc.Vendor_ID + Dvc.Product_ID + Dvc.Version_Number);
      Assert.Equal("", Dvc.Vendor_Name + Dvc.Product_Name + Dvc.Serial_Number);
    }
  }
}
