/*
 * Fades a quad held just in front of the main camera, either up from zero to maxAlpha or down from
 * maxAlpha to zero, then destroys it and raises OnDestroy. The two static factories reuse a quad
 * found by name, or load one from a prefab and set its direction. Start sets the starting alpha.
 * Update re-attaches the quad to the camera, applies the tint and steps alpha until the end
 * condition holds.
 */
using SyderRetro;
using UnityEngine;

public class QuadFaderScript : MonoBehaviour
{
    public static string QUAD_GAMEOBJECT_NAME = "QuadFader";
    public delegate void QuadFaderEvent();
    public event QuadFaderEvent OnDestroy;

    public static QuadFaderScript CreateFadeOut()
    {
        // A quad that already exists is returned unchanged, so its current fade direction is not
        // switched to fade-out.
        if (GameObject.Find(QUAD_GAMEOBJECT_NAME)!=null)
        {
            return GameObject.Find(QUAD_GAMEOBJECT_NAME).GetComponent<QuadFaderScript>();
        }
        GameObject quad = ResourcesManager.Self.LoadCommonPreafab(QUAD_GAMEOBJECT_NAME);
        quad.name = QUAD_GAMEOBJECT_NAME;
        QuadFaderScript script = quad.GetComponent<QuadFaderScript>();
        script.Out_or_In = true;
        return script;
    }
    public static QuadFaderScript CreateFadeIn()
    {
        // Same reuse rule as CreateFadeOut: an existing quad keeps whatever direction it already
        // has.
        if (GameObject.Find(QUAD_GAMEOBJECT_NAME) != null)
        {
            return GameObject.Find(QUAD_GAMEOBJECT_NAME).GetComponent<QuadFaderScript>();
        }
        GameObject quad = ResourcesManager.Self.LoadCommonPreafab(QUAD_GAMEOBJECT_NAME);
        quad.name = QUAD_GAMEOBJECT_NAME;
        QuadFaderScript script = quad.GetComponent<QuadFaderScript>();
        script.Out_or_In = false;
        return script;
    }

    /// <summary>
    /// True fades alpha from 0 up to maxAlpha; false fades it from maxAlpha down to 0.
    /// </summary>
    public bool Out_or_In;
    public Color color = new Color(0f,0f,0f,0f);
    public float maxAlpha = 1f;
    /// <summary>
    /// Alpha moves by deltaTime / speed per frame. With maxAlpha 1 and speed 2, a fade takes about
    /// 2 seconds.
    /// </summary>
    public float speed = 1f;
    Material material;
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        if (this.Out_or_In)
        {
            color = new Color(color.r, color.g, color.b, 0f);
        }
        else
        {
            color = new Color(color.r, color.g, color.b, maxAlpha);
        }
        material = gameObject.renderer.material;
        material.color = color;
        gameObject.renderer.enabled = true;
        CameraParent();
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // Alpha only advances while Camera.main exists, but the end check below runs every frame
        // regardless.
        if (CameraParent())
        {
            // The tint is written before the alpha step, so the material shows the previous
            // frame's alpha.
            material.SetColor("_TintColor", color);
            // IN/OUT
            if (Out_or_In)
            {
                color.a += (Time.deltaTime / speed);
            }
            else
            {
                color.a -= (Time.deltaTime / speed);
            }
        }

        // FIN
        if (((color.a >= maxAlpha && Out_or_In) || (color.a <= 0f && !Out_or_In)))
        {
            if (gameObject!=null)
                Destroy(gameObject);

            // Destroy is deferred to the end of the frame, so subscribers run while the quad still
            // exists.
            if (this.OnDestroy != null)
                this.OnDestroy();
            
            Destroy(this);
        }
    }

    private bool CameraParent()
    {
        if (Camera.main != null)
        {
            // This runs on every call, so the quad follows whichever camera is currently main,
            // placed 0.2 units in front of it.
            gameObject.transform.parent = Camera.main.transform;
            gameObject.transform.localPosition = Vector3.forward / 5f;
            gameObject.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
            return true;
        }
        return false;
    }
}
