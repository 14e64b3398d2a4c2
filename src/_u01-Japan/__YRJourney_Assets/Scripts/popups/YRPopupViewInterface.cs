/*
 * Base for popup views, each of which must handle its own close action.
 */
using UnityEngine;

public abstract class YRPopupViewInterface: YRCanvasViewInterface
{
    public abstract void onClose();
}
