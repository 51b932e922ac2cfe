/*
 * Pairs a message string with a FileStatus as one item. Both fields stay public and can change.
 */
using System;

namespace WcpLite.beans {
	public class TcpQueueBean {
		public String message;
		public FileStatus fileStatus;

		public TcpQueueBean(String message, FileStatus fileStatus) {
			this.message=message;
			this.fileStatus=fileStatus;
		}
	}
}
