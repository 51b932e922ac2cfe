/*
 * Maps a file name to a fixed user message through a static table filled once; unknown names get
 * "??".
 */
using System;
using System.Collections;
namespace WcpLite {
	class Messages {
		static Hashtable fileMessages;
		static Messages() {
			fileMessages=new Hashtable();
			fileMessages.Add("meta.xml","Data has loaded.");
		}
		public static String getFileMessage(String filename) {
			if(fileMessages.ContainsKey(filename))
				return (String)fileMessages[filename];
			return "??";
		}
	}
}
