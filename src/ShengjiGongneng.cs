/*
 * Lets touch gestures turn and scale a model, and switches it between the whole model and a single
 * part. One finger rotates and two fingers pinch-scale, acting on copyTF when a part copy exists
 * and on this object otherwise. Next and Previous move index through tfs and recolour through
 * shader swaps. ShowSelf clones the selected part in front of the camera and hides the model, and
 * Fuwei destroys that copy, shows the model again and restores the transform saved in Awake.
 * splitNext is shared across these calls and decides whether PlayAnimation splits or merges next;
 * all other actions except Fuwei's reset set it back to split.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// 分解合并
/// </summary>
public class ShengjiGongneng : MonoBehaviour {
    /// <summary>
    /// Fuwei and ShowSelf toggle its first three children, so it needs at least three, since
    /// GetChild throws on a missing index before any null check runs.
    /// </summary>
    public GameObject UI;
    [HideInInspector]
    public Vector3 Scale;

    //旋转需要用到,暂存触摸的位置
    Touch oldTouch1;  //第1根触摸的手指  
    Touch oldTouch2;  //第2根触摸的手指  

    /// <summary>
    /// 是否旋转自身
    /// </summary>
    bool rotateSelf;
    /// <summary>
    /// While non-null, all rotation and scaling gestures go to this copy instead of the model.
    /// </summary>
    Transform copyTF;

    /// <summary>
    /// 小球挂载物体的原始大小
    /// </summary>
    Vector3 scaleInit;
    /// <summary>
    /// 小球挂载物体的原始旋转
    /// </summary>
    Quaternion quaInit;

    /// <summary>
    /// 独立旋转自身
    /// </summary>
    bool independentRotateSelf;

    private Animation anim;
    public string clockwise_Name;//动画，分解
    public string anti_Clockwise_name;//动画，合并
    public string anti_reset_name;//动画，返回
    /// <summary>
    /// True means the next PlayAnimation call plays the split clip, and false means it plays the
    /// merge clip.
    /// </summary>
    bool splitNext = true;

    public UILabel text;

    private void Awake()
    {
        // Captured before any Update can rotate or scale the object, so Fuwei can restore the
        // starting pose.
        scaleInit = transform.localScale;
        quaInit = transform.rotation;
        Scale = transform.localScale;
    }
    void Start () {
        anim = GetComponent<Animation>();
    }

	void Update () {
		//是否旋转自身
        if (rotateSelf)
            transform.Rotate(Vector3.up, 1);
        //独立旋转自身
        if (independentRotateSelf && copyTF != null)
            copyTF.Rotate(Vector3.up, 1);

        if (Input.touchCount <= 0)
            return;
        //旋转
        if (Input.touchCount == 1)
        {
            // Transform.Rotate defaults to local space, so a horizontal drag turns about the local
            // down axis and a vertical drag about the local right axis, by one degree per pixel of
            // movement.
            Touch touch = Input.GetTouch(0); //获取触摸  
            Vector2 deltaPos = touch.deltaPosition;
            if (copyTF == null)
            {
                transform.Rotate(Vector3.down * deltaPos.x);
                transform.Rotate(Vector3.right * deltaPos.y);
            }
            else
            {
                copyTF.Rotate(Vector3.down * deltaPos.x);
                copyTF.Rotate(Vector3.right * deltaPos.y);
            }
            return;
        }

        //缩放
        Touch newTouch1 = Input.GetTouch(0); //获取触摸  
        Touch newTouch2 = Input.GetTouch(1);

        //第2点刚开始接触屏幕, 只记录，不做处理  
        if (newTouch2.phase == TouchPhase.Began)
        {
            oldTouch2 = newTouch2;
            oldTouch1 = newTouch1;
            return;
        }

        //计算老的两点距离和新的两点间距离，变大要放大模型，变小要缩放模型  
        float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
        float newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);

        //两个距离之差，为正表示放大手势， 为负表示缩小手势  
        float offset = newDistance - oldDistance;
        // For a root object, a 50-pixel spread adds 10 to each axis; with a parent the step is
        // offset*scale/5000, so at scale 2 the same spread adds 0.02, keeping growth proportional
        // to the current size.
        float scaleStep = 0;
        if (transform.parent == null)
            scaleStep = offset / 5;
        else
            scaleStep = offset / (5000 / transform.localScale.x);

        if (copyTF != null)
            scaleStep = offset / (5000 / copyTF.localScale.x);

        Vector3 scale = copyTF == null ? transform.localScale : copyTF.localScale;
        Vector3 newScale = new Vector3(scale.x + scaleStep, scale.y + scaleStep, scale.z + scaleStep);
        //最小缩放到原来的0.2倍
        if (newScale.x > Scale.x * 0.2f && newScale.y > Scale.y * 0.2f && newScale.z > Scale.z * 0.2f)
        {
            if (copyTF == null)
                transform.localScale = newScale;
            else
                copyTF.localScale = newScale;
        }

        // Updated even when the scale was rejected, so the next frame measures from the current
        // finger positions.
        oldTouch1 = newTouch1;
        oldTouch2 = newTouch2;
    }

   /// <summary>
   /// 执行相应的动画
   /// </summary>
    public void PlayAnimation() {
        // If no merge clip is named, every call replays the split clip and the label stays on
        // merge.
        if (anim != null && clockwise_Name != string.Empty)
        {
            if (splitNext)
            {
                anim.CrossFade(clockwise_Name, 0.5f);
                splitNext = false;
                if (text != null)
                    text.text = "合并";
            }
            else if (anti_Clockwise_name != string.Empty)
            {
                anim.CrossFade(anti_Clockwise_name, 0.5f);
                if (text != null)
                    text.text = "拆分";
                splitNext = true;
            }
            else {
                anim.CrossFade(clockwise_Name, 0.5f);
                splitNext = false;
                if (text != null)
                    text.text = "合并";
            }
        }
    }

    /// <summary>
    /// 复位
    /// </summary>
    public void Fuwei() {
        if (anim != null && anti_reset_name != string.Empty)
        {
            anim.Play(anti_reset_name);
        }
        if (text != null)
            text.text = "拆分";
        splitNext = true;
        if (copyTF != null)
            Destroy(copyTF.gameObject);

        // Brings back every mesh object that ShowSelf deactivated, then resets shaders that Next
        // or Previous changed.
        ShowGo(this.transform.gameObject);
        if (standard != null)
            TraverseGoAndSetShader(this.transform.gameObject, standard);
        rotateSelf = false;
        // A zero initial scale is treated as not captured, and the pose is then left untouched.
        if (scaleInit != Vector3.zero)
        {
            transform.rotation = quaInit;
            transform.localScale = scaleInit;
        }

        // Shows children 0 and 1 and hides child 2, the reverse of ShowSelf's choice for children
        // 1 and 2.
        if (UI != null)
        {
            if (UI.transform.GetChild(0) != null)
                UI.transform.GetChild(0).gameObject.SetActive(true);
            if (UI.transform.GetChild(1) != null)
                UI.transform.GetChild(1).gameObject.SetActive(true);
            if (UI.transform.GetChild(2) != null)
                UI.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 本来显示线框，自身不显示，独立显示标记列表中相应模型，然后旋转缩放。
    /// </summary>
    public void ShowSelf()
    {
        if (anim != null && anti_reset_name != string.Empty)
        {
            anim.Play(anti_reset_name);
        }
        if(text!=null)
        text.text = "拆分";
        splitNext = true;
        if (tfs.Length>0 && tfs[index]!=null)
        {
            // A copy made by an earlier call is destroyed first, so only one copy is ever shown. The
            // part may be hidden by that call, so the new copy is switched on.
            if (copyTF != null)
                Destroy(copyTF.gameObject);
            // The clone is made before the shader reset below, so it keeps whatever shaders the
            // part had at that moment, such as the highlight.
            copyTF = Instantiate(tfs[index]);
            copyTF.gameObject.SetActive(true);
            copyTF.rotation = tfs[index].rotation;
            // Centre of the main camera's viewport, one unit in front of it.
            copyTF.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 1f));

            TraverseGoAndSetShader(tfs[index].gameObject, standard);
        }

        // Deactivates each object carrying a MeshRenderer and still visits the children of
        // deactivated objects.
        HideGo(this.transform.gameObject);
        independentRotateSelf = false;

        if (UI != null)
        {
            if (UI.transform.GetChild(0) != null)
                UI.transform.GetChild(0).gameObject.SetActive(true);
            if (UI.transform.GetChild(1) != null)
            UI.transform.GetChild(1).gameObject.SetActive(false);
            if (UI.transform.GetChild(2) != null)
            UI.transform.GetChild(2).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 下一个
    /// </summary>
    private int index;
    public Transform[] tfs;
    public Shader standard;
    public Shader touming;
    public Shader gaoliang;
    public void Next() {
        splitNext = true;
        if (tfs.Length > 0)
        {
            // Wraps forward: with three parts, index 2 becomes 3 % 3 = 0. An empty array leaves
            // index alone.
            index = ++index % tfs.Length;
        }

        if (touming != null)
            TraverseGoAndSetShader(this.transform.gameObject, touming);

        // Runs after the whole-model pass, so the highlight is not overwritten when the part lies
        // under this object.
        if (tfs.Length>0 && tfs[index] != null && gaoliang != null)
            TraverseGoAndSetShader(tfs[index].gameObject, gaoliang);
    }
    /// <summary>
    /// 前一个
    /// </summary>
    public void Previous()
    {
        splitNext = true;
        // Wraps backward: with three parts, index 0 becomes 3 and is then decremented to 2; from
        // any index of 1 or more it just decrements, and the modulo changes nothing.
        if (tfs.Length > 0 && index < 1)
        {
            index = tfs.Length;
        }

        if (tfs.Length > 0)
        {
            index = --index % tfs.Length;
        }

        if (touming != null)
            TraverseGoAndSetShader(this.transform.gameObject, touming);

        if (tfs.Length > 0 && tfs[index] != null && gaoliang != null)
            TraverseGoAndSetShader(tfs[index].gameObject, gaoliang);
    }
    //旋转自身
    public void RotateSelf() {
        splitNext = true;
        rotateSelf = !rotateSelf;
    }
    public void IndependentRotateSelf() {
        splitNext = true;
        independentRotateSelf = !independentRotateSelf;
    }

    ///遍历改变着色器
    private void TraverseGoAndSetShader(GameObject go,Shader shader)
    {
        if (go.transform.GetComponent<Renderer>())
        {
            // Renderer.materials returns the renderer's own material instances, so shader swaps
            // leave shared material assets unchanged.
            Material[] ms = go.transform.GetComponent<Renderer>().materials;
            for (int i = 0; i < ms.Length; i++)
            {
                ms[i].shader = shader;
            }
        }

        if (go.transform.childCount != 0)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                TraverseGoAndSetShader(go.transform.GetChild(i).gameObject, shader);
            }
        }
    }

    //隐藏模型
    private void HideGo(GameObject go)
    {
        // Only objects carrying a MeshRenderer are switched off; the recursion still reaches their
        // children.
        if (go.transform.GetComponent<MeshRenderer>())
            go.SetActive(false);

        if (go.transform.childCount != 0)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                HideGo(go.transform.GetChild(i).gameObject);
            }
        }
    }
    //显示模型
    private void ShowGo(GameObject go)
    {
        if (go.transform.GetComponent<MeshRenderer>())
            go.SetActive(true);

        if (go.transform.childCount != 0)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                ShowGo(go.transform.GetChild(i).gameObject);
            }
        }
    }
}
