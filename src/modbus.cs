/*
 * Sends Modbus RTU requests over one serial port and returns typed register values. Open must
 * succeed before any read or write, since every call uses the shared port in sp. Each read goes
 * through ReadRegisters into Transact, which frames the request with WithCrc, sends it and
 * collects the reply through Receive in two steps, then checks its CRC, address and function.
 * Every failure, including a timeout, surfaces as an exception carrying the device id.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;

namespace Modbus_Poll_CS
{
    /// <summary>
    /// Modbus RTU master over a serial port: reads holding registers (function 3) and writes one
    /// register (function 6). Registers are big-endian; 32-bit values span two registers, high
    /// word first.
    /// </summary>
    public class modbus
    {
        private SerialPort sp;

        public bool Open(string port, int baud, int dataBits, Parity parity, StopBits stopBits)
        {
            // Releases any earlier port first; if the new one fails to open, IsOpen reports false
            // afterwards.
            Close();
            try
            {
                sp = new SerialPort(port, baud, parity, dataBits, stopBits);
                // 254 unanswered addresses take under a minute at 200 ms each.
                sp.ReadTimeout = 200;
                sp.WriteTimeout = 200;
                sp.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Close()
        {
            if (IsOpen())
            {
                sp.Close();
            }
        }

        public bool IsOpen()
        {
            return sp != null && sp.IsOpen;
        }

        public Int16 ReadI16(byte id, UInt16 reg)
        {
            return (Int16)ReadRegisters(id, reg, 1)[0];
        }

        public Int32 ReadI32(byte id, UInt16 reg)
        {
            UInt16[] r = ReadRegisters(id, reg, 2);
            // High word first: registers 0x1234 and 0x5678 give 0x12345678.
            return (r[0] << 16) | r[1];
        }

        public float ReadFloat(byte id, UInt16 reg)
        {
            // Round-trips the 32 bits through bytes in the machine's own order, so the bits become
            // a float unchanged: 0x3F800000 reads as 1.0.
            return BitConverter.ToSingle(BitConverter.GetBytes(ReadI32(id, reg)), 0);
        }

        /// <summary>
        /// Two ASCII characters a register, high byte first; trailing NULs are dropped.
        /// </summary>
        public string ReadString(byte id, UInt16 reg, UInt16 count)
        {
            // Register 0x4142 yields the bytes 0x41 then 0x42, i.e. "AB".
            byte[] text = ReadRegisters(id, reg, count).SelectMany(r => new[] { (byte)(r >> 8), (byte)r }).ToArray();
            return Encoding.ASCII.GetString(text).TrimEnd('\0');
        }

        public void WriteI16(byte id, UInt16 reg, Int16 value)
        {
            // A function 6 reply echoes the 8-byte request.
            Transact(id, 6, reg, (UInt16)value, 8);
        }

        private UInt16[] ReadRegisters(byte id, UInt16 reg, UInt16 count)
        {
            // Reply length is id, function, byte count, two bytes per register and two CRC bytes:
            // 5 + 2 * count, so 9 bytes for two registers.
            byte[] reply = Transact(id, 3, reg, count, 5 + 2 * count);
            if (reply[2] != 2 * count)
            {
                throw new Exception(string.Format("Bad byte count {0} from {1}", reply[2], id));
            }
            // Register i occupies reply bytes 3 + 2i (high) and 4 + 2i (low).
            return Enumerable.Range(0, count).Select(i => (UInt16)((reply[3 + 2 * i] << 8) | reply[4 + 2 * i])).ToArray();
        }

        /// <summary>
        /// Sends one request and returns its checked reply. No reply within the read timeout throws
        /// "No Data"; an exception reply throws with its code.
        /// </summary>
        private byte[] Transact(byte id, byte function, UInt16 reg, UInt16 value, int length)
        {
            byte[] request = WithCrc(new byte[] { id, function, (byte)(reg >> 8), (byte)reg, (byte)(value >> 8), (byte)value });
            // Drops stale bytes so a late answer to an earlier request is not taken as this reply.
            sp.DiscardInBuffer();
            sp.Write(request, 0, request.Length);

            byte[] reply = new byte[length];
            // The first two bytes are read alone, because the function byte decides how long the
            // rest is.
            Receive(reply, 0, 2, id);
            if ((reply[1] & 0x80) != 0)
            {
                // An exception reply is id, function with 0x80 set, code and CRC: 5 bytes.
                length = 5;
            }
            Receive(reply, 2, length - 2, id);
            // The CRC is recomputed over everything before the last two bytes and compared with
            // them.
            byte[] check = WithCrc(reply.Take(length - 2).ToArray());
            if (check[length - 2] != reply[length - 2] || check[length - 1] != reply[length - 1])
            {
                throw new Exception(string.Format("Bad CRC from {0}", id));
            }
            // Masking with 0x7F lets an exception reply still match the requested function.
            if (reply[0] != id || (reply[1] & 0x7F) != function)
            {
                throw new Exception(string.Format("Reply from {0} function {1} to a request to {2} function {3}", reply[0], reply[1] & 0x7F, id, function));
            }
            if ((reply[1] & 0x80) != 0)
            {
                throw new Exception(string.Format("Modbus exception {0} from {1}", reply[2], id));
            }
            return reply;
        }

        private void Receive(byte[] buffer, int offset, int count, byte id)
        {
            int got = 0;
            try
            {
                while (got < count)
                {
                    // Read can return fewer bytes than asked, so it loops; each call may wait up
                    // to ReadTimeout.
                    got += sp.Read(buffer, offset + got, count - got);
                }
            }
            catch (TimeoutException)
            {
                // Nothing received at all reads as "No Data"; a partial reply reads as "Short
                // reply".
                throw new Exception(offset + got == 0 ? string.Format("No Data from {0}", id) : string.Format("Short reply from {0}", id));
            }
        }

        /// <summary>
        /// The frame with its CRC-16 (polynomial 0xA001, start 0xFFFF) appended, low byte first.
        /// </summary>
        private static byte[] WithCrc(byte[] frame)
        {
            UInt16 crc = 0xFFFF;
            foreach (byte b in frame)
            {
                crc ^= b;
                for (int i = 0; i < 8; ++i)
                {
                    // Shifts right, so bits are processed least significant first.
                    crc = (crc & 1) != 0 ? (UInt16)((crc >> 1) ^ 0xA001) : (UInt16)(crc >> 1);
                }
            }
            return frame.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }
    }
}
