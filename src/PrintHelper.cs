/*
 * Finds scene GameObjects by name or by hierarchy and changes their UI: it logs hierarchy paths,
 * switches objects on or off, rewrites Text labels, hides Images and adds generated Text or Image
 * children. GetParentNames builds a path by climbing from a transform to the root, and each
 * FindAllUI variant uses it for every object it logs. Each name-based method looks its object up
 * with GameObject.Find and passes it to an object-based method. If the object or the component it
 * needs is missing, the object-based method does nothing. AddPriceText and AddMask first look for
 * a child with a fixed name, so calling them again adds no second child.
 */
using UnityEngine;
using UnityEngine.UI;
public class PrintHelper  {
    /// <summary>
    /// A single shared instance. Its only state is currentObject, and only FindAllUI2 writes that
    /// field.
    /// </summary>
    public static PrintHelper instance = new PrintHelper();
    GameObject currentObject;

    /// <summary>
    /// 查询ui的父对象
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="name"></param>
    public void GetParentNames(Transform tran, ref string name)
    {
        // Recursion stops once it climbs past the root, whose parent is null.
        if (tran == null)
            return;

        // Each ancestor's name is put in front, so the starting text ends up at the end. For
        // example, "Btn" under "Canvas", starting from "==/", gives "/Btn==/" and then
        // "/Canvas/Btn==/".
        name = "/" + tran.gameObject.name + name;
        GetParentNames(tran.parent, ref name);
    }

    public void FindAllUI2()
    {
        Debug.Log("__++++++++++++");
       
        // FindObjectsOfType returns only active objects, so inactive ones are not logged.
        Object[] objs = GameObject.FindObjectsOfType(typeof(GameObject));
        for(int  i=0;i<objs.Length;i++)
        {
            currentObject = objs[i] as GameObject;
            string name = "==/";
            GetParentNames(currentObject.transform, ref name);
            Debug.Log(name);
        }
        
    }

    public void FindAllUI()
    {
        Debug.Log("__++++++++++++");

        // The generic overload logs the same paths as FindAllUI2 but leaves currentObject
        // untouched.
        GameObject[] objs = GameObject.FindObjectsOfType<GameObject>();
        for (int i = 0; i < objs.Length; i++)
        {
            string name = "==/";
            GetParentNames(objs[i].transform, ref name);
            Debug.Log(name);
        }
    }

    public void FindAllUIByTranform(Transform obj)
    {
        // Depth-first: each child's path is logged before its own children, and the transform
        // passed in is never logged itself.
        for (int i = 0; i < obj.transform.childCount;i++ )
        {
            string name = "==/";
            GetParentNames(obj.transform.GetChild(i), ref name);
            Debug.Log(name);
            FindAllUIByTranform(obj.transform.GetChild(i));
        }

    }

    
    public  void HideByName(string name)
    {
        // Find takes a plain name or a slash-separated path and matches only active objects. If
        // nothing matches, the method does nothing.
        GameObject obj = GameObject.Find(name);
        if (obj)
        {
            obj.SetActive(false);
        }
    }
    public void ShowByName(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj)
        {
            obj.SetActive(true);
        }
    }
    public void ReplaceTextBuyToGet(string name)
    {
        GameObject obj = GameObject.Find(name);
        ReplaceTextBuyToGetByObj(obj);
    }

    public void ReplaceTextBuyToGetByObj(GameObject obj)
    {
        if (obj != null)
        {
            // GetComponentInChildren also checks obj itself and returns the first Text it finds,
            // so only one label is rewritten.
            Text text = obj.GetComponentInChildren<Text>();
            if (text != null)
            {
                string str = text.text;
                // Three case-specific replacements; other casings such as "bUY" are left alone.
                // They also match inside words, so "Buyer" becomes "Geter".
                str = str.Replace("BUY", "GET");
                str = str.Replace("buy", "get");
                str = str.Replace("Buy", "Get");
                text.text = str;
            }
        }
    }

    public void ReplaceTextBuyToGetByObjs(GameObject[] objs)
    {
        // Null entries are skipped by the callee, but a null array throws.
        foreach (GameObject obj in objs)
        {
            ReplaceTextBuyToGetByObj(obj);
        }
    }

    public void HideButtonImage(string name)
    {
        GameObject obj = GameObject.Find(name);
        HideButtonImageObj(obj);
    }
    public void HideButtonImageObj(GameObject obj)
    {
        if (obj != null)
        {
            // Only obj's own Image is checked. Disabling it hides the graphic and leaves the
            // GameObject and its children active.
            Image image = obj.GetComponent<Image>();
            if (image != null)
            {
                image.enabled = false;
            }
        }
    }


    /// <summary>
    /// 更改文字
    /// </summary>
    /// <param name="name"></param>
    /// <param name="text"></param>
    public void changeText(string name,string text)
    {
        GameObject obj = GameObject.Find(name);
        changeTextOrigin(obj, text);
    }

    /// <summary>
    /// 更改文字
    /// </summary>
    /// <param name="obj"></param> go
    /// <param name="text"></param> 文字
    public void changeTextOrigin(GameObject obj, string text)
    {
        if (obj != null)
        {
            // Unlike ReplaceTextBuyToGetByObj, this method reads the Text on obj itself, not on
            // its children.
            Text buyText = obj.GetComponent<Text>();
            if (buyText != null)
            {
                // A component's name is its GameObject's name, so this renames the object. Each
                // call adds another underscore, and a later Find by the old name no longer
                // matches.
                buyText.name = buyText.name + "_";
                buyText.text = text;
            }
        }
    }

    /// <summary>
    /// 设置小字体
    /// </summary>
    /// <param name="obj"></param> 对象
    /// <param name="text"></param> 文字
    public void changeTextSmall(GameObject obj, string text)
    {
        if (obj != null)
        {
            Text buyText = obj.GetComponent<Text>();
            if (buyText != null)
            {
                // The size is set to 12 whatever it was before.
                buyText.fontSize = 12;
                buyText.text = text;
            }
        }
    }

    public void ReplaceImage(GameObject obj, GameObject source)
    {
        if (obj != null&&source!=null)
        {
            Image image = obj.GetComponent<Image>();
            Image sourceImage = source.GetComponent<Image>();
            if (image != null && sourceImage!=null)
            {
                // Only the sprite is copied; the target's color and image type stay as they were.
                image.sprite = sourceImage.sprite;
            }
        }
    }

    /// <summary>
    /// 添加 Get标识
    /// </summary>
    /// <param name="str">要添加的物体</param>
    public void AddGetText(string str)
    {
        GameObject obj = GameObject.Find(str);
        AddGetText(obj);

    }
    /// <summary>
    /// 添加 Get标识
    /// </summary>
    /// <param name="obj">要添加的物体</param>


    public void AddGetText(GameObject obj)
    {
        if (obj != null)
        {
            // The button's Image is tinted black so the white "Get" label added below stands out.
            Image image = obj.GetComponent<Image>();
            if (image)
            {
                image.color = Color.black;
            }
        }
        // From here obj is needed as the parent of the new label.
        if (obj == null)
            return;
        GameObject newObj = new GameObject("text");//创建text
        Text text = newObj.AddComponent<Text>();//组件
        text.raycastTarget = false;
        text.text = "Get";
        text.fontSize = 24;
        text.color = Color.white;

        // The font is loaded from the operating system by name, not from a project asset.
        text.font = Font.CreateDynamicFontFromOSFont("Arial", 16);
        text.alignment = TextAnchor.MiddleCenter;
        text.rectTransform.sizeDelta = new Vector2(50, 30);
        // With worldPositionStays false, the label keeps its zero local position and 50x30 size,
        // so it sits at the parent's center.
        newObj.transform.SetParent(obj.transform, false);

    }

    public void AddPriceText(string objName,string text)
    {
        GameObject obj = GameObject.Find(objName);
        // Runs a second Find for the same name and hides the button's own Image before the price
        // label is laid over it.
        HideButtonImage(objName);
        AddPriceText(obj, text);
    }
    /// <summary>
    /// 添加价格标识
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="text"></param>
    public void AddPriceText(GameObject obj,string text)
    {
        if (obj != null)
        {
            // Transform.Find searches obj's children by name. If a label already exists, the call
            // does nothing and does not update the text either.
            Transform oldPriceText= obj.transform.Find("ValvirelPriceText");
            if (oldPriceText==null)
            {
                GameObject newOBJ = new GameObject("ValvirelPriceText");//创建text
                Text priceText = newOBJ.AddComponent<Text>();//组件
                priceText.text = text;
                priceText.color = Color.white;
                priceText.fontSize = 18;
                priceText.alignment = TextAnchor.MiddleCenter;
                priceText.rectTransform.sizeDelta = new Vector2(120, 120);
                // Set before parenting. Because SetParent is called with false, this value becomes
                // the local offset from the parent's center.
                priceText.rectTransform.localPosition = new Vector3(0, 0, 0);
                newOBJ.transform.SetParent(obj.transform, false);

                priceText.font = Font.CreateDynamicFontFromOSFont("Arial", 18);
            }
            
        }
    }

    /// <summary>
    /// 添加遮罩
    /// </summary>
    /// <param name="objName"></param> 对象
    public void AddMask(string objName)
    {
        GameObject obj = GameObject.Find(objName);
        if (obj != null)
        {
            // Like AddPriceText, this adds a cover only if no child with this name exists yet.
            Transform oldCoverImage = obj.transform.Find("CoverImage");
            if (oldCoverImage == null)
            {
                GameObject newOBJ = new GameObject("CoverImage");//创建遮罩
                Image coverImage = newOBJ.AddComponent<Image>();//组件
                coverImage.color = Color.white;
                // A plain white 250x50 image covering the center of the target.
                coverImage.rectTransform.sizeDelta = new Vector2(250, 50);
                coverImage.rectTransform.localPosition = new Vector3(0, 0, 0);
                newOBJ.transform.SetParent(obj.transform, false);
            }

        }
    }


    /// <summary>
    /// Ordinal comparison; two nulls count as equal.
    /// </summary>
    public bool EqualStr(string str1,string str2)
    {
        return str1 == str2;
    }
}
