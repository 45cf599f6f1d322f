using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CaldaLix.MsnServer.Component
{
    /// <summary>
    /// Reads an IP location database in the QQWry.Dat format. The file starts with the offsets of
    /// the first and of the last index record. An index record is 7 bytes: a start address and the
    /// 3-byte offset of its record. A record is an end address, then the country and the zone,
    /// either of which may be stored once elsewhere and pointed to. Addresses are stored little-endian;
    /// texts are GB2312 and end with a 0 byte.
    /// </summary>
    public class IPSeeker
    {
        private const byte RedirectAll = 1;
        private const byte RedirectCountry = 2;
        private static readonly Encoding GB2312 = Encoding.GetEncoding("GB2312");
        private readonly byte[] _data;

        public IPSeeker(string fileName)
        {
            _data = File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// Null when the address is not IPv4 or no record covers it.
        /// </summary>
        public IPLocation GetLocation(IPAddress address)
        {
            if (address.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }
            byte[] bytes = address.GetAddressBytes();
            uint ip = ((uint)bytes[0] << 24) | ((uint)bytes[1] << 16) | ((uint)bytes[2] << 8) | bytes[3];
            long first = ReadUInt32(0);
            long last = ReadUInt32(4);
            // The last index record whose start is not above the address.
            long low = 0;
            long high = (last - first) / 7;
            long found = -1;
            while (low <= high)
            {
                long middle = (low + high) / 2;
                if (ReadUInt32(first + middle * 7) <= ip)
                {
                    found = middle;
                    low = middle + 1;
                }
                else
                {
                    high = middle - 1;
                }
            }
            if (found < 0)
            {
                return null;
            }
            long record = ReadUInt24(first + found * 7 + 4);
            if (ReadUInt32(record) < ip)
            {
                return null;
            }
            return ReadLocation(record + 4);
        }

        private IPLocation ReadLocation(long offset)
        {
            IPLocation location = new IPLocation();
            byte mode = _data[offset];
            if (mode == RedirectAll)
            {
                return ReadLocation(ReadUInt24(offset + 1));
            }
            if (mode == RedirectCountry)
            {
                location.Country = ReadString(ReadUInt24(offset + 1));
                location.Zone = ReadZone(offset + 4);
            }
            else
            {
                location.Country = ReadString(offset);
                location.Zone = ReadZone(Array.IndexOf(_data, (byte)0, (int)offset) + 1);
            }
            return location;
        }

        private string ReadZone(long offset)
        {
            byte mode = _data[offset];
            if (mode == RedirectAll || mode == RedirectCountry)
            {
                return ReadString(ReadUInt24(offset + 1));
            }
            return ReadString(offset);
        }

        private string ReadString(long offset)
        {
            int end = Array.IndexOf(_data, (byte)0, (int)offset);
            return GB2312.GetString(_data, (int)offset, end - (int)offset);
        }

        private long ReadUInt24(long offset)
        {
            return _data[offset] | (_data[offset + 1] << 8) | (_data[offset + 2] << 16);
        }

        private long ReadUInt32(long offset)
        {
            return ReadUInt24(offset) | ((long)_data[offset + 3] << 24);
        }
    }
}
