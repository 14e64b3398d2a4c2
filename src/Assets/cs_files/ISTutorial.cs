using UnityEngine;

public class ISTutorial : ISPluginInterface 
{
	// --
	public const string PLUGIN_NAME = "tutorial";

	// --
	public const string PLUGIN_SHORT_NAME = "tt";

	/// <summary>
	/// Constructor
	/// </summary>
	public ISTutorial()
	{
		Debug.Log("[ISTutorial] creation");
	}
	
	/// <summary>
	/// Return the API model
	/// </summary>
	/// <returns>The model as ISTutorialModel</returns>
	protected ISTutorialModel getModel()
	{
		return __model as ISTutorialModel;
	}

	/// <summary>
	/// Return the API user
	/// </summary>
	/// <returns>The user as ISTutorialUser</returns>
	protected ISTutorialUser getUser()
	{
		return __user as ISTutorialUser;
	}

	/// <summary>
	/// Return the plugin name
	/// </summary>
	/// <returns>The plugin name.</returns>
	public override string getName()
	{
		return PLUGIN_NAME;
	}
	
	
	/// <summary>
	/// Return the plugin shortname
	/// </summary>
	/// <returns>The plugin short name.</returns>
	public override string getShortName()
	{
		return PLUGIN_SHORT_NAME;
	}
	
	/// <summary>
	/// Create the model
	/// </summary>
	protected override void createModel()
	{
		__model = new ISTutorialModel();
	}

	/// <summary>
	/// Create the user
	/// </summary>
	protected override void createUser()
	{
		__user = new ISTutorialUser(this);
	}

	//--
	public bool isTutorialDoneByUser(string _code)
	{
		return getUser().isTutorialDone(_code);
	}

	//--
	public void addTutorialDoneByUser(string _code)
	{
		getUser().addTutorialDone(_code);
	}
}
