/*
 * Fills a tip panel with a random item's icon, localized name and description, and lays out images
 * found under its parent. Awake runs first, moving the image named Tips into a corner and sizing
 * the image named Img to the screen width. Start then reads the item through the lazily loaded
 * database.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UltimateSurvival;
using Velnotia.Localization;

public class TipsController : MonoBehaviour
{
	[SerializeField] private Image _image;
	[SerializeField] private TextMeshProUGUI _name;
	[SerializeField] private TextMeshProUGUI _description;
	ItemDatabase m_ItemDatabase;
	public Image bg;
	public Vector2 targetSize;

	/// <summary>
	/// Loaded from Resources on first access and cached for later reads.
	/// </summary>
	public ItemDatabase ItemDatabase
	{
		get
		{
			if(m_ItemDatabase== null)
			{
				m_ItemDatabase = Resources.Load<ItemDatabase>("Custom Data/Items/Item Database");
			}

			return m_ItemDatabase;
		}
	}
	void Start()
	{
		ItemData data;
		// Random.Range with int bounds excludes the maximum, so the id is 0 through 29.
		ItemDatabase.FindItemById(UnityEngine.Random.Range(0,30), out data);
		_image.sprite = data.Icon;
		var titleAndDesc = LocalizerUtils.GetTitleAndDesc(data.Name);
		_name.text = LocalizerUtils.GetName(data.Name);
		_description.text = titleAndDesc.Desc;
	}

	public void Awake()
	{
		var images = transform.parent.GetComponentsInChildren<Image>(true);
		for (int i = 0; i < images.Length; i++) 
		{
			var item = images[i];
            var sp = item.sprite? item.sprite:item.overrideSprite;
            var nameSp = null!=sp? sp.name:"SSSS";
            Debug.Log("###############: "+images[i].name +", "+nameSp);
			if(item.name == "Tips")
			{
				RectTransform img = item.GetComponent<RectTransform>();
	            Debug.Log("#######: "+img.anchorMin+", "+img.anchorMax+","+img.anchoredPosition+","+img.pivot+","+item.transform.parent.localScale+", "+item.transform.parent.name + ","+item.transform.parent.parent.name);
				// Reparented to this object's grandparent and anchored and pivoted bottom-right
				// with zero offset, so it sits in that corner.
				img.transform.SetParent (this.transform.parent.parent);
				img.anchorMin = new Vector2(1,0);
				img.anchorMax = new Vector2(1,0);
				img.pivot = new Vector2(1,0);
				img.anchoredPosition = new Vector2(0,0);
			}else if (item.name == "Img")
			{
				bg = item;
				RectTransform img = item.GetComponent<RectTransform>();
	            Debug.Log("#######: "+img.anchorMin+", "+img.anchorMax+","+img.anchoredPosition+","+img.transform.parent.localScale);
				img.anchorMin = new Vector2(0.5f,0.5f);
				img.anchorMax = new Vector2(0.5f,0.5f);
				img.anchoredPosition = new Vector2(0,0);
	            Debug.Log("########: "+ img.sizeDelta + ", "+item.sprite.rect+","+Screen.width+","+Screen.height+","+img.localScale+","+item.transform.localScale);
				// Stretches to screen width keeping the sprite's aspect: a 1024x512 sprite on a
				// 2048-wide screen gets scale 2 and size 2048x1024; otherwise the native sprite
				// size is kept.
				if(Screen.width > item.sprite.rect.width)
				{
					float scale = Screen.width/item.sprite.rect.width;
					Debug.Log("###1: "+scale);
					img.sizeDelta = new Vector2(Screen.width,item.sprite.rect.height*scale);
				}
				else
				{
					Debug.Log("###2: ");
					img.sizeDelta = new Vector2(item.sprite.rect.width,item.sprite.rect.height);
				}
                // Divides by the parent's x scale so the rendered size stays as computed: a parent
                // scale of 2 halves the size delta.
                img.sizeDelta *= 1/item.transform.parent.localScale.x;
                Debug.Log("###: "+ img.sizeDelta);
			}
		}
	}
    public void Update()
    {
    }
}
