using UnityEngine;

/// <summary>
/// Holds no behaviour; it works only as a component marker on rail spline nodes.
/// </summary>
public class RailSplineNodeScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
