/*
 * Holds one file's name, path, sent and delete-after-completion flags, and its success and error
 * messages.
 */
using System;

namespace WcpLite.beans {
	public class FileStatus {
		public String fileName, filePath;
		public bool deleteOnComplete;
		public bool fileSent=false;
		public String msgSuccess, msgError;

		public FileStatus(String fileName, String filePath, bool deleteOnComplete, bool sent, String msgSuccess, String msgError) {
			this.fileName=fileName;
			this.filePath=filePath;
			this.deleteOnComplete=deleteOnComplete;
			// The constructor's sent argument replaces the field's false default.
			this.fileSent=sent;
			this.msgError=msgError;
			this.msgSuccess=msgSuccess;
		}
	}
}
