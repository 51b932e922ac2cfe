/*
 * Wraps phone features. HasPhone checks for the phone library file, and MakeCall passes the number
 * to the native PhoneMakeCall through a pinned buffer. StartSms launches tmail.exe with the SMS
 * service, recipient and body on its command line.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

namespace WcpLite
{
	class TruePhone
	{
		private static long PMCF_DEFAULT = 0x00000001;
		private static long PMCF_PROMPTBEFORECALLING = 0x00000002;


		[DllImport("phone.dll", EntryPoint = "PhoneMakeCall")]
		private static extern IntPtr PhoneMakeCall(ref PhoneMakeCallInfo ppmci);


		/// <summary>
		/// Determines if the device has a phone installed
		/// </summary>
		public static bool HasPhone()
		{
			return File.Exists(@"\Windows\Phone.dll");
		}
	
		/// <summary>
		/// Initiates a telephone call
		/// </summary>
		public static void MakeCall(string PhoneNumber, bool PromptBeforeCall)
		{
			// The native call reads a C-style string, so a terminating null character is appended.
			PhoneNumber += '\0';

			PhoneMakeCallInfo pmci = new PhoneMakeCallInfo();

			pmci.cbSize = (IntPtr)Marshal.SizeOf(pmci);

			unsafe
			{
				char[] cPhone = PhoneNumber.ToCharArray();

				// Pinning keeps the character array from moving while its address is held in
				// pszDestAddress; that pointer is valid only inside this block, around the call.
				fixed(char* p = cPhone)
				{
					pmci.pszDestAddress = (IntPtr)p;
					pmci.dwFlags = PromptBeforeCall ? (IntPtr)PMCF_PROMPTBEFORECALLING : (IntPtr)PMCF_DEFAULT;

					PhoneMakeCall(ref pmci);
				}
			}
		}


		/// <summary>
		/// Create and send a new SMS
		/// </summary>
		public static void StartSms(string mobile, string body)
		{
			Process process = new Process();

			process.StartInfo.FileName = @"tmail.exe"; 

			process.StartInfo.Arguments = 
				"-service \""  
				+ "SMS"        
				+ "\" -to \""  
				+ quoteSafe(mobile)
				+ "\" -body \"" 
				+ quoteSafe(body)
				+ "\"";

			process.Start();
			process.Close();
		}

		private static string quoteSafe(string value)
		{
			// Double quotes become single quotes so a value cannot end its quoted argument early;
			// null is returned unchanged.
			return value == null ? value : value.Replace("\"", "'");
		}
	}
}
