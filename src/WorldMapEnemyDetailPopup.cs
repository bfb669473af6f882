using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy detail popup of the map screens; the caller fills the fields and calls setStar.
/// </summary>
public class WorldMapEnemyDetailPopup : MonoBehaviour
{
    public Image enemyImage;
    public Text enemyNameLabel;
    public Text enemyDescLabel;
    public Text enemyJobLabel;
    public Text enemyLevelLabel;
    public GameObject starGridObj;
    public GameObject starImage_prefab;

    /// <summary>
    /// The popup is reused, so the stars of the previous enemy are removed first.
    /// </summary>
    public void setStar(int star)
    {
        CGame.Instance.GameObject_del_child(starGridObj);
        for (int i = 0; i < star; i++)
        {
            GameObject go = Instantiate(starImage_prefab);
            UnityHelper.setParent(go.transform, starGridObj.transform, true);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
