// Stand-in for the SmartFox client (and its server): the log levels a log listener can be added for.
namespace Sfs2X.Logging
{
	public enum LogLevel
	{
		DEBUG = 100,
		INFO = 200,
		WARN = 300,
		ERROR = 400
	}
}
