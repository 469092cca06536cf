// STAND-IN for the RFID reader's .NET library and for the reader itself: neither can be had
// here. It holds only the members that RTSensor and Program call, in the real library's shape.
// The reader's address is the path of a text file that holds the USER memory bank (Gen2 bank 3)
// of the one tag in the field: 16-bit words in hexadecimal, separated by white space, word 0
// first. No file: no tag in the field. Each read reads the file and each write writes it back.
using System;
using System.IO;
using System.Text;

namespace CAENRFIDLibrary
{
    public enum CAENRFIDPort
    {
        CAENRFID_RS232
    }

    public class CAENRFIDException : Exception
    {
        public CAENRFIDException(String message)
            : base(message)
        {
        }
    }

    public class CAENRFIDTag
    {
    }

    public class CAENRFIDReader
    {
        private String address;

        public void Connect(CAENRFIDPort port, String address)
        {
            this.address = address;
        }

        public CAENRFIDLogicalSource GetSource(String name)
        {
            return new CAENRFIDLogicalSource(address);
        }

        public void Disconnect()
        {
            address = null;
        }
    }

    public class CAENRFIDLogicalSource
    {
        private const short USER_BANK = 3;
        private readonly String tagFile;

        internal CAENRFIDLogicalSource(String tagFile)
        {
            this.tagFile = tagFile;
        }

        public CAENRFIDTag[] InventoryTag()
        {
            return File.Exists(tagFile) ? new CAENRFIDTag[] { new CAENRFIDTag() } : new CAENRFIDTag[0];
        }

        /// <summary>
        /// Address and length are in bytes; each word is read most significant byte first.
        /// </summary>
        public byte[] ReadTagData_EPC_C1G2(CAENRFIDTag tag, short bank, short address, short length)
        {
            UInt16[] words = LoadBank(bank, address, length);
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                int b = address + i;
                data[i] = (byte)(b % 2 == 0 ? words[b / 2] >> 8 : words[b / 2]);
            }
            return data;
        }

        public void WriteTagData_EPC_C1G2(CAENRFIDTag tag, short bank, short address, short length, byte[] data)
        {
            UInt16[] words = LoadBank(bank, address, length);
            for (int i = 0; i < length; i++)
            {
                int b = address + i;
                words[b / 2] = (UInt16)(b % 2 == 0 ? (data[i] << 8) | (words[b / 2] & 0xFF) : (words[b / 2] & 0xFF00) | data[i]);
            }
            StringBuilder text = new StringBuilder();
            for (int w = 0; w < words.Length; w++)
                text.Append(words[w].ToString("X4")).Append(w % 8 == 7 ? Environment.NewLine : " ");
            File.WriteAllText(tagFile, text.ToString().TrimEnd() + Environment.NewLine);
        }

        private UInt16[] LoadBank(short bank, short address, short length)
        {
            if (!File.Exists(tagFile))
                throw new CAENRFIDException("No tag in the field");
            String[] text = File.ReadAllText(tagFile).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            UInt16[] words = Array.ConvertAll(text, w => Convert.ToUInt16(w, 16));
            if (bank != USER_BANK || address < 0 || length < 0 || address + length > words.Length * 2)
                throw new CAENRFIDException("Memory bank " + bank + ": bytes " + address + " to " + (address + length) + " cannot be accessed");
            return words;
        }
    }
}
