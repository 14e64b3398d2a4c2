/*
 * Holds one environment mesh read from an XML node: a name plus local position, Euler rotation and
 * scale, each axis from its own attribute. attachToParent creates the object found at the path
 * built from that name under the given parent and applies the stored transform. If nothing is
 * created, it logs a warning instead.
 */
using UnityEngine;
using System.Xml;

public class YREnvironmentMesh 
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    protected string __name = null;

    /// <summary>
    /// Axes missing from the node keep these defaults of zero position and rotation and unit scale.
    /// For example, a node with only px="2" gives position (2,0,0) and scale (1,1,1).
    /// </summary>
    protected Vector3 __position = Vector3.zero;
    protected Vector3 __rotation = Vector3.zero;
    protected Vector3 __scale = Vector3.one;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    public YREnvironmentMesh(XmlNode _node)
    {
        // Without an n attribute the name stays null, and attachToParent then builds its path from
        // null.
        if(_node.Attributes["n"] != null)
        {
            __name = _node.Attributes["n"].Value;
        }

        if(_node.Attributes["px"] != null)
        {
            __position.x = ISString.ParseFloat(_node.Attributes["px"].Value);
        }
        if (_node.Attributes["py"] != null)
        {
            __position.y = ISString.ParseFloat(_node.Attributes["py"].Value);
        }
        if (_node.Attributes["pz"] != null)
        {
            __position.z = ISString.ParseFloat(_node.Attributes["pz"].Value);
        }

        if (_node.Attributes["rx"] != null)
        {
            __rotation.x = ISString.ParseFloat(_node.Attributes["rx"].Value);
        }
        if (_node.Attributes["ry"] != null)
        {
            __rotation.y = ISString.ParseFloat(_node.Attributes["ry"].Value);
        }
        if (_node.Attributes["rz"] != null)
        {
            __rotation.z = ISString.ParseFloat(_node.Attributes["rz"].Value);
        }

        if (_node.Attributes["sx"] != null)
        {
            __scale.x = ISString.ParseFloat(_node.Attributes["sx"].Value);
        }
        if (_node.Attributes["sy"] != null)
        {
            __scale.y = ISString.ParseFloat(_node.Attributes["sy"].Value);
        }
        if (_node.Attributes["sz"] != null)
        {
            __scale.z = ISString.ParseFloat(_node.Attributes["sz"].Value);
        }
    }

    public void attachToParent(GameObject _parent)
    {
        string path = YRLauncher.PathToEnvironmentMesh(__name);
        GameObject obj = ISUnityUtils.CreateGameObjectAndAdd(path, _parent);
        if(obj != null)
        {
            obj.transform.localPosition = __position;
            // Rotation is set as local Euler angles in degrees, relative to the parent.
            obj.transform.localEulerAngles = __rotation;
            obj.transform.localScale = __scale;
        } 
        else
        {
            Debug.LogWarning("[YREnvironmentMesh] attachToParent: can't find mesh at:" + path);
        }
    }

    public override string ToString()
    {
        return __name + ", p=" + __position.ToString() + ", r=" + __rotation.ToString() + ", s=" + __scale.ToString();
    }


}
