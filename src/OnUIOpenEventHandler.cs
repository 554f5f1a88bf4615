/// <summary>
/// Callbacks for a UI opening by id, and for a message tip's answer.
/// </summary>
public delegate void OnUIOpenEventHandler(int uiId);

public delegate void MessageTipCallback(MessageDisposType type, bool bCheck, EBtnType btn);
