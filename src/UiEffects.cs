/*
 * Reflects a BasicUnit's state on screen. Each physics step it sets the health fill, an optional
 * shield fill and a shield rim color. Each frame it moves a line renderer's end point. Start
 * caches the components and the baseline values those updates scale against.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiEffects : MonoBehaviour
{
    public Image uiImage;
    public Image sheildimage;
    public LineRenderer lr;


    public float extension = 10;

    public GameObject RangeShower;
    public int startHealth;
    public GameObject sheildobj;
    private Renderer sheildrender;
    private Material sheildmaterial;
    private Color sheildcolor;
    private BasicUnit bu;

    public void Start()
    {
        lr = GetComponentInParent<LineRenderer>();
        bu = GetComponent<BasicUnit>();

        if (uiImage != null && uiImage.transform.childCount > 0)
        {
            sheildimage = uiImage.transform.GetChild(0).GetComponent<Image>();

        }

        // Captured once, and later fills are relative to it. For example, health 30 against 120
        // gives 0.25.
        startHealth = bu.health;
        if (lr != null)
        {
            lr.useWorldSpace = true;
        }
        if (sheildobj != null)
        {

            sheildrender = sheildobj.GetComponent<MeshRenderer>();
            if (sheildrender != null)
            {
                // Renderer.material gives this renderer its own copy, so later SetColor calls tint
                // only this shield. The original _RimColor value becomes the full-shield color.
                sheildmaterial = sheildrender.material;
                if (sheildmaterial != null)
                {
                    sheildcolor = sheildmaterial.GetColor("_RimColor");
                }

            }
        }


    }

    public void FixedUpdate()
    {
        if (uiImage != null)
        {
            setHealthFill();
        }
        if (sheildmaterial != null)
        {
            sheildfill();
        }



    }
    public void Update()
    {
        if (lr != null)
        {
            LineRenderCenter();
        }
    }
    public void sheildfill()
    {
        // Color.Lerp clamps the fraction to 0..1, so at half shield the rim sits halfway between
        // black and the original color.
        Color c = Color.Lerp(Color.black, sheildcolor, (float)bu.sheild / bu.sheildmax);
        sheildmaterial.SetColor("_RimColor", c);
    }


    public void LineRenderCenter()
    {
        // With useWorldSpace set in Start, point 1 sits extension × 50 units from the world origin
        // in the unit's direction. The default 10 gives 500.
        Vector3 extendedpos = transform.position.normalized * extension * 50;
        lr.SetPosition(1, extendedpos);

    }
    public void switchLineRender()
    {

        lr.enabled = !lr.enabled;
        if (RangeShower != null)
        {
            RangeShower.SetActive(!RangeShower.activeSelf);
        }

    }

    public void setHealthFill()
    {
        uiImage.fillAmount = (float)bu.health / startHealth;

        if (sheildimage != null)
        {
            sheildimage.fillAmount = (float)bu.sheild / bu.sheildmax;
        }
    }
    public void selectunit(Color selectcolor)
    {
        uiImage.color = selectcolor;
    }

    public void OnDestroy()
    {
        if (uiImage != null)
        {
            Destroy(uiImage.gameObject);
        }
    }


}
