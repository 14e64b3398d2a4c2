using System.Collections.Generic;

//controller global para manejar la cola de providers
public class ISVideoAdManager : ISVideoAdProvider
{
    protected List<ISVideoAdProvider> __providers;

	public ISVideoAdManager() : base(VIDEOAD_PROVIDER_CODE_MGR)
	{
		__providers = new List<ISVideoAdProvider>();
	}

	public void addProvider( ISVideoAdProvider _provider )
    {
        __providers.Add( _provider );
    }

	public override bool isVideoAvailable(string _rewardId)
	{
        //recorremos los providers y en cuanto haya uno disponible avisamos de que hay video
        for (var i = 0; i < __providers.Count; i++)
        {
            if (__providers[i].isVideoAvailable(_rewardId))
            {
                return true;
            }
        }

        //si nadie dijo que hay video
		return false;
	}

	public override string playVideo(string _rewardId, string _userId = "")
	{
		__rewardId = _rewardId;
		
        //recorremos los providers y en cuanto haya uno disponible avisamos de que hay video
        for (var i = 0; i < __providers.Count; i++)
        {
            if (__providers[i].isVideoAvailable(_rewardId))
            {
                __providers[i].playVideo(_rewardId, _userId);
                return __providers[i].getCode();
            }
        }

        //si nadie dijo que hay video
        return string.Empty;
	}

}
