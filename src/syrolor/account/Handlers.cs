using LitJson;

/// <summary>
/// A text message the account socket received.
/// </summary>
public delegate void MessageReceivedHandler(object sender, string message);

/// <summary>
/// An answer of the account server.
/// </summary>
public delegate void ResopnseHandler(JsonData response);
