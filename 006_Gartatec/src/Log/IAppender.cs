namespace Gartatec.Log
{
	/// <summary>
	/// Log appender interface.
	/// </summary>
	public interface IAppender
	{
		/// <summary>
		/// Closes output stream.
		/// </summary>
		void Close();

		/// <summary>
		/// Writes a string into log.
		/// </summary>
		/// <param name="str"></param>
		void Write(string str);

		/// <summary>
		/// Writes a string with CRLF into log.
		/// </summary>
		/// <param name="str"></param>
		void WriteLine(string str);

		/// <summary>
		/// Writes CRLF into log
		/// </summary>
		void WriteLine();

		/// <summary>
		/// Flushes log.
		/// </summary>
		void Flush();
	}
}
