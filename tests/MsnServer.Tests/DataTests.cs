using System;
using System.IO;
using System.Net;
using CaldaLix.MsnServer.Component;
using CaldaLix.MsnServer.DAL;
using CaldaLix.MsnServer.Model;
using Xunit;

namespace MsnServer.Tests
{
    public class DataTests
    {
        [Fact]
        public void ContactNamesMayNotRepeatANameOrSpelling()
        {
            Contact contacts = new Contact();
            contacts.AddNew(new ContactInfo { UserName = "李四", SpellName = "lisi" });
            // A user name equal to another contact's spelling is refused too, not only a repeat of
            // the same field.
            Assert.Throws<Exception>(() => contacts.AddNew(new ContactInfo { UserName = "lisi", SpellName = "li" }));

            ContactInfo lisi = contacts.GetContactInfoByName("李四");
            lisi.Job = "经理";
            contacts.Update(lisi);
            // Found by spelling after the update, so Update kept SpellName.
            Assert.Equal("经理", contacts.GetContactInfoByName("lisi").Job);

            contacts.AddNew(new ContactInfo { UserName = "孙七", SpellName = "sunqi" });
            ContactInfo sun = contacts.GetContactInfoByName("孙七");
            sun.UserName = "李四";
            // Renaming onto an existing name is refused on Update as well as on AddNew.
            Assert.Throws<Exception>(() => contacts.Update(sun));
        }

        /// <summary>
        /// A file in the QQWry.Dat format with each kind of record: texts in place, a pointer to
        /// both texts, a pointer to the country alone, and a zone that points to its text.
        /// </summary>
        [Fact]
        public void IPSeekerFollowsEachKindOfPointer()
        {
            MemoryStream data = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(data);
            Action<uint> address = ip => writer.Write(ip);
            // Three bytes, low byte first.
            Action<int> pointer = offset => writer.Write(new[] { (byte)offset, (byte)(offset >> 8), (byte)(offset >> 16) });
            // Eight bytes reserved for the header, filled in at the end with the first and last
            // index offsets.
            writer.Write(0L);
            address(0x01FFFFFF); writer.Write(new byte[] { (byte)'A', 0, (byte)'B', 0 });
            address(0x02FFFFFF); writer.Write((byte)1); pointer(12);
            address(0x03FFFFFF); writer.Write((byte)2); pointer(12); writer.Write(new byte[] { (byte)'C', 0 });
            address(0x05FFFFFF); writer.Write(new byte[] { (byte)'D', 0, 2 }); pointer(14);
            int first = (int)data.Position;
            // Record offsets from the writes above: 8 after the header, then +8, +8 and +10 for
            // the record with trailing text.
            int[] records = { 8, 16, 24, 34 };
            for (int i = 0; i < records.Length; i++)
            {
                address((uint)(i == 3 ? 5 : i + 1) << 24);
                pointer(records[i]);
            }
            data.Position = 0;
            writer.Write(first);
            // The last index entry starts 3 × 7 = 21 bytes after the first.
            writer.Write(first + 21);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, data.ToArray());

            IPSeeker seeker = new IPSeeker(file);
            Func<string, string> where = ip =>
            {
                IPLocation location = seeker.GetLocation(IPAddress.Parse(ip));
                return location == null ? null : location.Country + location.Zone;
            };
            Assert.Equal("AB", where("1.2.3.4"));
            Assert.Equal("AB", where("2.2.3.4"));
            Assert.Equal("AC", where("3.2.3.4"));
            Assert.Equal("DB", where("5.2.3.4"));
            // 4.x lies past the third range's end and before the fourth start, 0.x before the
            // first start; both give null.
            Assert.Null(where("4.2.3.4"));
            Assert.Null(where("0.2.3.4"));
            File.Delete(file);
        }
    }
}
