using System.Collections.Generic;
using System.Xml;

//! A lesson shown once on a screen: <lesson code screen [level] [open_level] [feat]> with its steps
public class ISTutorialLesson
{
	protected string __code;
	protected string __screen;
	protected int __level = -1;			// user level it is shown at, -1 = any
	protected int __openLevel = -1;		// level being opened it is shown for, -1 = any
	protected string __feat;			// feature it is about, skipped when the caller says so
	protected List<ISTutorialLessonStep> __steps = new List<ISTutorialLessonStep>();

	public void loadDataFromXML(XmlNode _node)
	{
		__code = _node.Attributes["code"].Value;
		__screen = _node.Attributes["screen"].Value;
		if (_node.Attributes["level"] != null) __level = int.Parse(_node.Attributes["level"].Value);
		if (_node.Attributes["open_level"] != null) __openLevel = int.Parse(_node.Attributes["open_level"].Value);
		__feat = _node.Attributes["feat"] != null ? _node.Attributes["feat"].Value : string.Empty;
		foreach (XmlNode n in _node.SelectNodes("step"))
		{
			ISTutorialLessonStep step = new ISTutorialLessonStep();
			step.loadDataFromXML(n);
			__steps.Add(step);
		}
	}

	public bool isFor(string _screen, int _userLevel, int _openLevel, string _condFeatType)
	{
		return __screen == _screen && (__level < 0 || __level == _userLevel) && (__openLevel < 0 || __openLevel == _openLevel)
			&& (_condFeatType == string.Empty || __feat != _condFeatType);
	}

	public string getCode() { return __code; }

	//! null after the last step
	public ISTutorialLessonStep getStepAt(int _index)
	{
		return _index >= 0 && _index < __steps.Count ? __steps[_index] : null;
	}
}
