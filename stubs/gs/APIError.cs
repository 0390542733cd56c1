// Stand-in for the gs backend SDK's error reply.
namespace gs
{
	public class APIError
	{
		public readonly int code;
		public readonly string message;

		public APIError(int code, string message)
		{
			this.code = code;
			this.message = message;
		}

		public override string ToString()
		{
			return code + " " + message;
		}
	}
}
