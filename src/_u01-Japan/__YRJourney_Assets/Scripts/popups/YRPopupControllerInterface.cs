/*
 * Base for popup controllers: each one fills and shows its view in open, and by default closes
 * itself through the UI controller.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class YRPopupControllerInterface : YRCanvasControllerInterface
{
   public YRPopupControllerInterface(YRJourneyApp _app, YRUIController _uiCtrl)
       : base (_app, _uiCtrl)
   {
   }

    public abstract void open(Dictionary<string, object> _params = null);

    public virtual void onClose()
    {
        __uiCtrl.closePopup(false);
    }
}
