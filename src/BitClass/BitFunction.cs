/*
 * Reads, writes and splits the bits of single bytes, and turns a byte array into Base64 text using
 * those bit helpers. GetBitFlag extracts one bit as 0 or 1. SetBitFlag forces one bit to a value:
 * it reads the bit with GetBitFlag and flips it with XOR only when it differs. Base64_Encode
 * copies input bits, most significant first, into 6-bit slots with one SetBitFlag/GetBitFlag pair
 * per bit, then maps each slot through an alphabet string. The class has no fields, so calls share
 * no state and can come in any order.
 */
using System;

namespace BitClass
{
    class BitFunction
    {
        /// <summary>
        /// Returns bit BitN of MyByte as 0 or 1, with 0 as the least significant bit, by masking
        /// with 2^BitN and shifting the bit down to position 0. For example, 0xA5 (10100101) with
        /// BitN 2 gives 4 &gt;&gt; 2 = 1, and with BitN 1 gives 0.
        /// </summary>
        public int GetBitFlag(Byte MyByte, int BitN)
        {
            switch (BitN){
                case 0:
                {
                    // Bit 0 needs no shift, because the mask alone already yields 0 or 1.
                    return System.Convert.ToInt32((Byte)(MyByte & (Byte)1));
                }
                case 1:
                {
                    // The shift promotes the value to int, and ToByte brings it back. The result
                    // is always 0 or 1 because only one bit survives the mask.
                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)2) >> 1));
                }
                case 2:
                {
                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)4) >> 2));
                }
                case 3:
                {
                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)8) >> 3));
                }
                case 4:
                {

                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)16) >> 4));
                }
                case 5:
                {
                   
                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)32) >> 5));
                }
                case 6:
                {

                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)64) >> 6));
                }
                case 7:
                {
                    
                    return System.Convert.ToInt32(System.Convert.ToByte((Byte)(MyByte & (Byte)128) >> 7));
                }

                default:
                    // Any index outside 0..7, negative included, yields -1, which matches neither
                    // 0 nor 1 in callers that compare against those values.
                    return -1;
             }
        
        }
        /// <summary>
        /// Returns MyByte with bit BitN set equal to value, leaving every other bit as it was. Byte
        /// is a value type, so the caller sees the change only by assigning the result. For
        /// example, 0x05 with BitN 1 and value 1 has that bit at 0, so XOR with 2 gives 0x07;
        /// repeating the call returns 0x07 unchanged.
        /// </summary>
        public Byte SetBitFlag(Byte MyByte, int BitN, int value)
        {
            //check di assert sui parametri iniziali
            if (BitN < 0 && BitN > 7 || value < 0 && value > 1)
                return MyByte;
            switch(BitN)
            {
                case 0:
                    {
                         // A value other than 0 or 1 matches neither branch and reaches the break,
                         // so the byte comes back unchanged.
                         if (value == 0)
                         {

                             if (GetBitFlag(MyByte, 0) == 0)
                                 return MyByte;
                             else
                             {
                                 // XOR clears the bit here because it is known to be 1; a toggle
                                 // without that check would set it instead.
                                 MyByte ^= (Byte)1;
                                 return MyByte;
                             }
                               
                         }
                         else if (value == 1)
                         {
                             if (GetBitFlag(MyByte, 0) == 1)
                                 return MyByte;
                             else
                             {
                                 // Here the bit is known to be 0, so the same XOR sets it.
                                 MyByte ^= (Byte)1;
                                 return MyByte;
                             }

                         }
                         // The break leads to the final return, which hands back the untouched
                         // byte.
                         break;
                    }
                case 1:
                    {

                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 1) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)2;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 1) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)2;
                                return MyByte;
                            }

                        }
                        break;

                    }
                case 2:
                    {

                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 2) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)4;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 2) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)4;
                                return MyByte;
                            }

                        }
                        break;
                    }
                case 3:
                    {

                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 3) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)8;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 3) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)8;
                                return MyByte;
                            }

                        }
                        break;

                    }
                case 4:
                    {
                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 4) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)16;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 4) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)16;
                                return MyByte;
                            }

                        }
                        break;

                    }
                case 5:
                    {

                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 5) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)32;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 5) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)32;
                                return MyByte;
                            }

                        }
                        break;
                    }
                case 6:
                    {
                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 6) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)64;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 6) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)64;
                                return MyByte;
                            }

                        }
                        break;
                    }
                case 7:
                    {
                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 7) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)128;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 7) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)128;
                                return MyByte;
                            }

                        }
                        break;
                    }

                case 8:
                    {

                        if (value == 0)
                        {

                            if (GetBitFlag(MyByte, 8) == 0)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)1;
                                return MyByte;
                            }

                        }
                        else if (value == 1)
                        {
                            if (GetBitFlag(MyByte, 8) == 1)
                                return MyByte;
                            else
                            {
                                MyByte ^= (Byte)1;
                                return MyByte;
                            }

                        }
                        break;

                    }

                // Any BitN without its own case, negatives included, returns the input unchanged.
                default:
                    return MyByte;


            }

            // Reached only through a break, that is, when value was neither 0 nor 1.
            return MyByte;
        }
        /// <summary>
        /// Keeps the high four bits and shifts them down, giving 0..15. For example, 0xA5 becomes
        /// 0xA0 and then 0x0A.
        /// </summary>
        public Byte GetUpperNibble(Byte B) 
        {

            B = (Byte)(B & 0xF0);
            // After the mask the shifted value is at most 15, so ToByte cannot overflow.
            B = System.Convert.ToByte(B >> 4);
            return B;
        
        }
        /// <summary>
        /// Keeps only the low four bits; 0xA5 gives 0x05.
        /// </summary>
        public Byte GetLowerNibble(Byte B)
        {
            B = (Byte)(B & 0x0F);
            return B;
        }
        //funzione di codifica Base64 da adattare ad un byte[] in input
        public String Base64_Encode(Byte[] ToEncode)
        {
            // Uses the standard alphabet, indexed 0..63. Whole 3-byte groups become four
            // characters each; one or two leftover bytes become zero-filled final slots plus '='
            // padding. An empty array returns an empty string, and a null array throws
            // NullReferenceException at Length. For example, "Man" (0x4D 0x61 0x6E) encodes to
            // "TWFu".
            String Base64 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
        String EncString = "";
        // Each entry holds one 6-bit value in bits 5..0. Bits 6 and 7 are never written and stay
        // zero, so every entry is a valid alphabet index.
        Byte[] BTemplate = new Byte[4];
            //template di 4 Byte inizialmente tutti nulli 
            //successivamente li passeremo come non nulli durante l'assegnazione
            //della codifica alla stringa 
            int j=0;
            // k is the bit position inside the current input byte, counting down from 7, so bits
            // are taken most significant first as Base64 requires.
            int k = 7;
            // i indexes the current input byte and advances only when k wraps.
            int i = 0;

            // The bound rounds Length down to a multiple of 3, so only whole groups are consumed
            // here. For example, a length of 7 encodes bytes 0..5 here and leaves byte 6 to the
            // one-byte branch.
            while (i < ToEncode.Length - ToEncode.Length % 3)
            {

                // Four slots of 6 bits make 24 bits, exactly three input bytes, so each pass moves
                // i by 3 and leaves k back at 7.
                for(j=0;j<4;j++)
                    for (int indexOf6Bits = 5; indexOf6Bits >= 0; --indexOf6Bits)
                    {
                        // Every bit 5..0 of every slot is rewritten each pass, so values from the
                        // previous group need no clearing. Trace: 0x4D is 01001101, so slot 0 gets
                        // 010011 = 19 ('T'), and slot 1 gets 01 from 0x4D plus 0110 from 0x61,
                        // giving 22 ('W').
                        BTemplate[j] =
                                this.SetBitFlag(BTemplate[j], indexOf6Bits, this.GetBitFlag(ToEncode[i], k));
                        k--;
                        // After the eighth bit of a byte, k wraps to 7 and reading moves on to the
                        // next byte.
                        if (k == -1)
                        {
                            k = 7;
                            i++;
                        }

                    }
                for (j = 0; j < 4; j++)
                    EncString += (Base64[System.Convert.ToInt32(BTemplate[j])].ToString());
               
            }
            //flaggo le posizioni a padding zero
            //degli ultimi 2 frammenti restanti se li ho
            BTemplate[0] = 0;
            BTemplate[1] = 0;
            BTemplate[2] = 0;
            BTemplate[3] = 0;
            // The zeroing above matters because the leftover branches write fewer bits than the
            // slots hold, and unwritten low bits must read as zero. With two leftover bytes, 16
            // bits fill two slots and four bits of the third; "Ma" gives 19, 22, 4, which is
            // "TWE=".
            if (ToEncode.Length % 3 == 2)
            {
                k = 7;
                // The body runs once, because by its end i has moved past Length.
                for (i = ToEncode.Length - 2; i < ToEncode.Length; )
                {
                    for (j = 0; j < 3; j++)
                        for (int indexOf6Bits = 5; indexOf6Bits >= 0; --indexOf6Bits)
                        {
                            
                            // Once both bytes are consumed, the last two positions of the third
                            // slot are skipped and keep the zeros from the reset.
                            if (i < ToEncode.Length)
                                BTemplate[j] = this.SetBitFlag(
                                                BTemplate[j], indexOf6Bits,
                                                this.GetBitFlag(ToEncode[i], k));
                            else
                            {
                                // i keeps growing beyond Length here, which is what stops the
                                // outer for after a single pass.
                                i++;
       
                            }
                            k--;
                            if (k == -1)
                            {
                                k = 7;
                                i++;
                            }
                           
                        }

                    for (j = 0; j < 3; j++)
                        EncString += (Base64[System.Convert.ToInt32(BTemplate[j])].ToString());
                    // One '=' stands for the missing third byte and keeps the output length a
                    // multiple of 4.
                    EncString += ("=");
                }//end for
            }//end if
            BTemplate[0] = 0;
            BTemplate[1] = 0;
            BTemplate[2] = 0;
            BTemplate[3] = 0;
            // Length % 3 has one value, so at most one leftover branch runs. One byte fills slot 0
            // and the top two bits of slot 1, and the rest of slot 1 stays zero. For example, "M"
            // gives 010011 and 010000, that is 19 and 16, so "TQ==".
            if (ToEncode.Length % 3 == 1)
            {
                k = 7;
                for (i = ToEncode.Length - 1; i < ToEncode.Length; )
                {
                    for (j = 0; j < 2; j++)
                        for (int indexOf6Bits = 5; indexOf6Bits >= 0; --indexOf6Bits)
                        {
                          
                            BTemplate[j] = this.SetBitFlag(
                                            BTemplate[j], indexOf6Bits,
                                            this.GetBitFlag(ToEncode[i], k));
                            k--;
                            if (k == -1)
                                {
                                    k = 7;
                                    i++;
                                    // The break leaves the bit loop as soon as the byte is used
                                    // up, so ToEncode is never indexed past its end. The j loop
                                    // then ends, and the outer for ends because i equals Length.
                                    if (i == ToEncode.Length)
                                        break;
                                }
                               
                        }

                    for (j = 0; j < 2; j++)
                        EncString += (Base64[System.Convert.ToInt32(BTemplate[j])].ToString());
                    // Two '=' characters fill the group of four for a single input byte.
                    EncString += ("==");
                }//end for
            }//end if  
            // The result length is 4 × ceil(Length / 3); for example, 7 bytes give 12 characters.
            return EncString;
            }
    }//end class
}//end namespace
