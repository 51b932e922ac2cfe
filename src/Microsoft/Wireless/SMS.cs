/*
 * Sends one text message by opening a send-mode handle to the native SMS service, building the
 * destination address in a pinned byte buffer, and passing the UTF-16 message bytes with provider
 * data to SmsSendMessage. Any non-zero result from open or send raises an exception, and the
 * finally block closes the handle whenever open produced one. The calls must run open, send,
 * close, and the nested enums and struct mirror the native values those calls expect.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Microsoft.Wireless
{
    /// <summary>
    /// This class sends SMS messages through the native SMS API.
    /// </summary>
    public class SMS
    {
        #region SendMessage

        /// <summary>
        /// Send an SMS message to the given phone number.
        /// </summary>
        static public void SendMessage(string sPhoneNumber, string sMessage)
        {
            // Starts at zero so the finally block closes only a handle that SmsOpen actually
            // filled in.
            IntPtr smshHandle = IntPtr.Zero;

            try
            {
                // A non-zero return is treated as failure; the send-mode constant is widened from
                // long to IntPtr for the native parameter.
                IntPtr hrSMS = SmsOpen(SMS_MSGTYPE_TEXT, (IntPtr)SMS_MODE_SEND, ref smshHandle, IntPtr.Zero);
                if (hrSMS != IntPtr.Zero)
                    throw new Exception("Could not open SMS.");

                // The buffer is 4 + 255 * 2 + 2 = 516 bytes, because a C# char is two bytes.
                // Managed arrays start zeroed, so bytes after the copied number stay zero and end
                // the string.
                byte[] addr = new byte[4 /* size */ + 255 * sizeof(char) + 2 /* double null */];
                unsafe
                {
                    // Pinning keeps the array from moving while raw pointers and the native send
                    // call use its address.
                    fixed (byte* paddr = addr)
                    {
                        byte* p = paddr;

                        // First four bytes are the length of the address.
                        // We write 0, which lets SmsSendMessage() determine the length internally.
                        Marshal.WriteInt32((IntPtr) p, 0);
                        p += 4;

                        // Store the string in the buffer.
                        // Marshal.StringToHGlobalUni() would work here too, but we can avoid the extra native
                        // allocation by just using GetBytes to copy the bytes into our managed buffer.
                        byte[] b = Encoding.Unicode.GetBytes(sPhoneNumber);
                        // For example, a seven-digit number gives 14 bytes written at offsets 4 to
                        // 17, which leaves offsets 18 and 19 as the zero terminator.
                        for (int i = 0; i < b.Length; i++)
                        {
                            Marshal.WriteByte((IntPtr)p, b[i]);
                            p++;
                        }

                        // Only the length of this array, 12, is used, as the provider-specific
                        // data size.
                        byte[] pd = new byte[12];
                        TEXT_PROVIDER_SPECIFIC_DATA psd = new TEXT_PROVIDER_SPECIFIC_DATA();
                        // The other fields keep their defaults: zero message options and
                        // PSRO_NONE.
                        psd.psMessageClass = PROVIDER_SPECIFIC_MESSAGE_CLASS.PS_MESSAGE_CLASS2;

                        // The byte count, not the character count, is passed as the data size, so
                        // "hi" gives 4 bytes.
                        byte[] bMessage = Encoding.Unicode.GetBytes(sMessage);
                        int nbMessage = bMessage.Length;

                        hrSMS = SmsSendMessage(smshHandle,
                            IntPtr.Zero        /* SMSCAddress */,
                            (IntPtr)paddr        /* DestinationAddress */,
                            IntPtr.Zero        /* ValidityPeriod */,
                            bMessage           /* PDU */,
                            (IntPtr)nbMessage     /* PDU size */,
                            ref psd            /* ProviderSpecificData */,
                            (IntPtr) pd.Length /* ProviderSpecificDataSize */,
                            SMS_DATA_ENCODING.SMSDE_OPTIMAL /* DataEncoding */,
                            (IntPtr) SMS_OPTION_DELIVERY_NONE /* Options */,
                            IntPtr.Zero        /* MessageID */
                            );

                        // Throwing here still runs the finally block, so the handle is closed on
                        // failure.
                        if (hrSMS != IntPtr.Zero)
                            throw new Exception("SMS send failed.");
                    }
                }
            }
            finally
            {
                if (smshHandle != IntPtr.Zero)
                    SmsClose(smshHandle);
            }
        }

        [DllImport("sms.dll", EntryPoint = "SmsOpen")]
        private static extern IntPtr SmsOpen(
            string ptsMessageProtocol, 
            IntPtr dwMessageModes,
            ref IntPtr psmshHandle,
            IntPtr phMessageAvailableEvent
            );

        /// <summary>
        /// The provider data struct is passed by reference, so the native side receives its
        /// address.
        /// </summary>
        [DllImport("sms.dll", EntryPoint = "SmsSendMessage")]
        private static extern IntPtr SmsSendMessage(
			IntPtr smshHandle,
			IntPtr psmsaSMSCAddress,
			IntPtr psmsaDestinationAddress,
			IntPtr pstValidityPeriod,
			[MarshalAs(UnmanagedType.LPArray)] byte[] pbData,
			IntPtr dwDataSize,
            ref TEXT_PROVIDER_SPECIFIC_DATA pbsData,    
            IntPtr dwProviderSpecificDataSize,
            SMS_DATA_ENCODING smsdeDataEncoding,
			IntPtr dwOptions,
            IntPtr psmsmidMessageID
            );


        [DllImport("sms.dll", EntryPoint = "SmsClose")]
		private static extern IntPtr SmsClose(IntPtr smshHandle);

        #endregion
        #region Declarations

        static private string SMS_MSGTYPE_TEXT = "Microsoft Text SMS Protocol";
        static private long SMS_MODE_SEND = 0x00000002;

        static private long SMS_OPTION_DELIVERY_NONE		    = 0x00000000;
        static private long SMS_OPTION_DELIVERY_NO_RETRY		= 0x00000001;

        static private long PS_MESSAGE_OPTION_NONE          = 0x00000000;

        /// <summary>
        /// Members number from zero in declaration order, so PS_MESSAGE_CLASS2 is 2.
        /// </summary>
        private enum PROVIDER_SPECIFIC_MESSAGE_CLASS
        {
            PS_MESSAGE_CLASS0,
            PS_MESSAGE_CLASS1,
            PS_MESSAGE_CLASS2,
            PS_MESSAGE_CLASS3
        }

        private enum PROVIDER_SPECIFIC_REPLACE_OPTION
        {
            PSRO_NONE,
            PSRO_REPLACE_TYPE1,
            PSRO_REPLACE_TYPE2,
            PSRO_REPLACE_TYPE3,
            PSRO_REPLACE_TYPE4,
            PSRO_REPLACE_TYPE5,
            PSRO_REPLACE_TYPE6,
            PSRO_REPLACE_TYPE7,
            PSRO_RETURN_CALL,
            PSRO_DEPERSONALIZATION
        }

        /// <summary>
        /// SMSDE_OPTIMAL is 0, the encoding that the send call uses.
        /// </summary>
        private enum SMS_DATA_ENCODING
        {
            SMSDE_OPTIMAL,
            SMSDE_GSM,
            SMSDE_UCS2		// UCS-2
        }

        /// <summary>
        /// This is a wrapper for the provider-specific data passed in to 
        /// SmsSendMessage.
        /// </summary>
        private struct TEXT_PROVIDER_SPECIFIC_DATA
        {
            /// <summary>
            /// C# structs use sequential layout by default, so this field order is the order of the
            /// native fields.
            /// </summary>
            public IntPtr dwMessageOptions;
            public PROVIDER_SPECIFIC_MESSAGE_CLASS psMessageClass;
            public PROVIDER_SPECIFIC_REPLACE_OPTION psReplaceOption;
        }


        #endregion
    }
}
