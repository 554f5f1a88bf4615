/*
 * Declares a mail window type that adds nothing to UIWindow.
 */
using UnityEngine;

public class UIMail : UIWindow
{
}
