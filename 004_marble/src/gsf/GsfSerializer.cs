/*
 * Reassembles length-prefixed messages from raw socket reads and applies the cipher and HMAC steps
 * to GSF messages. CombineMessage walks a receive buffer. It fills a MessageBuffer's 4-byte
 * header, then a body sized from that header, and adds each finished buffer to combinedMessages. A
 * partly received message is carried across calls through notCompletedMessage. SerializeGSFMessage
 * encrypts and then sets an HMAC, while DeserializeGSFMessage verifies the HMAC before decrypting;
 * both use the static key lists stored by SetCipherKeyList and SetHMACInfoList.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using ProtoBuf;

using marble.gsf.error;
using marble.gsf.protocol;
using marble.crypto;

namespace marble.gsf
{
    public class GSFSerializer
    {
        /// <summary>
        /// Returns false only when a header's length cannot be read, is negative or is above
        /// maxMessageLength_; messages completed earlier in the same call stay in combinedMessages.
        /// Example: a 7-byte read of 00 00 00 05 plus 3 body bytes returns true with bodyWritePos_
        /// at 3, and a later 2-byte read completes the message.
        /// </summary>
        public static bool CombineMessage(byte[] receiveBuffer, int bytesTransferred, ref List<MessageBuffer> combinedMessages, ref MessageBuffer notCompletedMessage)
        {
            int remainedMessageBytes = bytesTransferred;
            int receiveBufferPos = 0;

            while (0 < remainedMessageBytes)
            {
                // A fresh buffer consumes no bytes; the next pass of the loop starts filling its
                // header.
                if (null == notCompletedMessage)
                {
                    notCompletedMessage = new MessageBuffer();
                }
                else
                {
                    if (!notCompletedMessage.IsValidHeader())
                    {
                        // Header bytes can be split across reads, so only the missing part is
                        // taken; with headerWritePos_ at 1, three more bytes are needed.
                        int emptyHeaderSize = 4 - notCompletedMessage.headerWritePos_;

                        if (remainedMessageBytes < emptyHeaderSize)
                        {
                            Array.Copy(receiveBuffer, receiveBufferPos, notCompletedMessage.header_, notCompletedMessage.headerWritePos_, remainedMessageBytes);
                            notCompletedMessage.headerWritePos_ += remainedMessageBytes;
                            receiveBufferPos += remainedMessageBytes;
                            remainedMessageBytes -= remainedMessageBytes;
                            // Every remaining byte went into the header, so the partial buffer
                            // waits in notCompletedMessage for the next call.
                            return true;
                        }
                        else
                        {
                            Array.Copy(receiveBuffer, receiveBufferPos, notCompletedMessage.header_, notCompletedMessage.headerWritePos_, emptyHeaderSize);
                            notCompletedMessage.headerWritePos_ += emptyHeaderSize;
                            receiveBufferPos += emptyHeaderSize;
                            remainedMessageBytes -= emptyHeaderSize;
                        }
                    }
                    else
                    {
                        int msgLength = 0;
                        if (!notCompletedMessage.GetLength(ref msgLength))
                        {
                            return false;
                        }

                        if (msgLength < 0 || maxMessageLength_ < msgLength)
                        {
                            return false;
                        }

                        // The body is allocated once, on the first pass after the header is
                        // complete, and later passes and calls keep writing into it.
                        if (null == notCompletedMessage.body_)
                        {
                            notCompletedMessage.body_ = new byte[msgLength];
                            notCompletedMessage.bodyWritePos_ = 0;
                        }

                        int emptyBodvSize = notCompletedMessage.body_.Length - notCompletedMessage.bodyWritePos_;
                        // Equal counts fall to the else branch, so a body filled exactly by the
                        // last bytes of the read is completed in this call.
                        if (remainedMessageBytes < emptyBodvSize)
                        {
                            Array.Copy(receiveBuffer, receiveBufferPos, notCompletedMessage.body_, notCompletedMessage.bodyWritePos_, remainedMessageBytes);
                            notCompletedMessage.bodyWritePos_ += remainedMessageBytes;
                            receiveBufferPos += remainedMessageBytes;
                            remainedMessageBytes -= remainedMessageBytes;
                            return true;
                        }
                        else
                        {
                            Array.Copy(receiveBuffer, receiveBufferPos, notCompletedMessage.body_, notCompletedMessage.bodyWritePos_, emptyBodvSize);
                            notCompletedMessage.bodyWritePos_ += emptyBodvSize;
                            receiveBufferPos += emptyBodvSize;
                            remainedMessageBytes -= emptyBodvSize;
                            combinedMessages.Add(notCompletedMessage);
                            // Clearing it makes the next pass start a new message from the
                            // following bytes.
                            notCompletedMessage = null;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Encrypts first and then sets the HMAC over the result, the reverse order of
        /// DeserializeGSFMessage; it stops and returns false at the first step that fails.
        /// </summary>
        public static bool SerializeGSFMessage(CipherType cipherType, HMACType hmacType, ref GSFMessage message, ref GSFErrorCode errorCode)
        {
            if (!GsfCrypto.EncryptGSFMessage(cipherType, cipherKeyList_, ref message, ref errorCode))
            {
                return false;
            }

            GSFProtocolSerializer gsfProtocolSerializer = new GSFProtocolSerializer();
            if (!GsfCrypto.SetGSFMessageHMAC(hmacType, hmacInfoList_, ref message, ref gsfProtocolSerializer, ref errorCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the HMAC before decrypting, so a message whose HMAC check fails is never
        /// decrypted.
        /// </summary>
        public static bool DeserializeGSFMessage(CipherType cipherType, HMACType hmacType, ref GSFMessage message, ref GSFErrorCode errorCode)
        {
            GSFProtocolSerializer gsfProtocolSerializer = new GSFProtocolSerializer();
            if (!GsfCrypto.VerifyGSFMessageHMAC(hmacType, hmacInfoList_, ref message, ref gsfProtocolSerializer, ref errorCode))
            {
                return false;
            }

            if (!GsfCrypto.DecryptGSFMessage(cipherType, cipherKeyList_, ref message, ref errorCode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the keys in a static field shared by every call to SerializeGSFMessage and
        /// DeserializeGSFMessage, so it needs to be set before those run.
        /// </summary>
        public static void SetCipherKeyList(CipherKeyList cipherKeyList) 
        {
            cipherKeyList_ = cipherKeyList;
        }

        public static void SetHMACInfoList(HMACInfoList hmacInfoList) 
        {
            hmacInfoList_ = hmacInfoList;
        }

        private static CipherKeyList cipherKeyList_;
        private static HMACInfoList hmacInfoList_;
        // A body longer than this is refused before its buffer is made: the length comes from the peer.
        private const int maxMessageLength_ = 1024 * 1024;
    } // public class GSFSerializer
} // namespace marble.gsf

namespace marble.gsf
{
    /// <summary>
    /// Holds one message while it is assembled: header_ takes the 4-byte length prefix, body_ is
    /// created by CombineMessage once that length is known, and the write positions count the bytes
    /// filled so far.
    /// </summary>
    public class MessageBuffer
    {
        public byte[] header_ = new byte[4];
        public byte[] body_   = null;
        public int headerWritePos_ = 0;
        public int bodyWritePos_   = 0;

        public MessageBuffer()
        {
        }

        public bool GetLength(ref int messageLen)
        {
            if (!IsValidHeader())
            {
                return false;
            }

            // Copying into tempByte keeps header_ in received order while the bytes are reversed;
            // reversing before BitConverter.ToInt32 reads the prefix as big-endian on a
            // little-endian host, so 00 00 01 00 gives 256.
            byte[] tempByte = new byte[4];

            Array.Copy(header_, 0, tempByte, 0, 4);
            Array.Reverse(tempByte);
            messageLen = BitConverter.ToInt32(tempByte, 0);

            return true;
        }

        /// <summary>
        /// True only once all four header bytes are written, so a partly received prefix is never
        /// read as a length.
        /// </summary>
        public bool IsValidHeader()
        {
            if (headerWritePos_ != 4)
            {
                return false;
            }

            return true;
        }

    }
}
