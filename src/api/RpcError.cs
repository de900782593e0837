/*
 * Holds an RPC error's code and texts; ToString shows only code and message, while
 * FullErrorMessage also appends Error after an HTML <br> break.
 */
namespace api {
public struct RpcError {
	public long Code;
	public string Message;
	public string MsgErrorKey;
	public string Error;
	
	
	public override string ToString() {
		return string.Format("Code: {0}, Message: {1}", Code, Message);
	}

	public string FullErrorMessage {
		get { return string.Format("Code: {0}, Message: {1}<br>Error: {2}", Code, Message, Error); }
	}
}
}
