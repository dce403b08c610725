/*
 * Drives a codex panel. Each tab button hides every entry of fumolu_small_tag_scroll and shows the
 * one at its fixed index from 0 to 6, so the array needs seven entries in that order. The handbook
 * tab also rebuilds a clickable list of enemy names from test_enemy.enemy_gameobjects. Clicking a
 * name shows the enemy's sprite, adds a label for its type and sizes the image to fit a 200-unit
 * box. Update rewrites the kill-count text from saved player data on every frame.
 */
using gameobjects;
using UnityEngine;
using UnityEngine.UI;

public class baike_script : MonoBehaviour
{
    public GameObject[] fumolu_small_tag_scroll;
    public Text kill_monster_num_text;
    [Header("妖物图鉴")]
    public Transform sprite_handbook_pantent;
    public GameObject ordinary_text;

    public enemy test_enemy;
    public Image enemy_image;
    public Text enemy_info;
    public Sprite[] special_sprite;

    void Start()
    {
    }

    public void fumolu_renou_button()
    {
        foreach(GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[0].SetActive(true);
    }
    public void fumolu_arm_button()
    {
        foreach (GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[1].SetActive(true);
    }
    public void fumolu_deskill_button()
    {
        foreach (GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[2].SetActive(true);
    }
    public void fumolu_handbook_button()
    {
        foreach (GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[3].SetActive(true);
        display_sprite_list();
    }

    public void fumolu_map_button()
    {
        foreach (GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[4].SetActive(true);
    }
    public void fumolu_monster_button()
    {
        foreach (GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[5].SetActive(true);
    }
    public void fumolu_system_button()
    {
        foreach (GameObject button in fumolu_small_tag_scroll)
        {
            button.SetActive(false);
        }
        fumolu_small_tag_scroll[6].SetActive(true);
    }

    /// <summary>
    /// 在场景中使用的方法
    /// </summary>
    public void display_thie()
    {
        // Toggles the panel itself, so one button can both open and close it.
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }

    private void Update()
    {
        // Reloads the saved player data on every frame to show the current kill count.
        kill_monster_num_text.text = "除妖数:" + player_data.load_player_data().kill_monster_num;
    }

    /// <summary>
    /// 显示妖物图鉴列表
    /// </summary>
    private void display_sprite_list()
    {
        //先清空
        foreach (Transform child in sprite_handbook_pantent)
        {
            // Destroy takes effect at the end of the frame, so the old entries disappear after
            // this frame while the new ones are already added.
            Destroy(child.gameObject);
        }

        //显示妖怪列表，从1开始因为0是占位符
        for (var i = 1; i < test_enemy.enemy_gameobjects.Length; i++)
        {
            GameObject new_enemy = Instantiate(ordinary_text,
                sprite_handbook_pantent);
            new_enemy.GetComponentInChildren<Text>().text =
                "<size=25>" + test_enemy.enemy_gameobjects[i].name + "</size>";
            // Each listener captures this per-iteration copy; capturing i directly would give
            // every button the loop's final value.
            var enemy_index = i;
            new_enemy.GetComponent<Button>().onClick.AddListener(delegate
            {
                enemy_image.sprite = test_enemy.enemy_gameobjects[enemy_index].GetComponent<SpriteRenderer>().sprite;
                // object_set supplies the enemy's data by index; any type other than ordinary or
                // elite gets the third label.
                enemyclass enemyclass = this.test_enemy.object_set(enemy_index);
                enemy_info.text = test_enemy.enemy_gameobjects[enemy_index].name;
                if (enemyclass.enemy_type == enemy_types.ordinary)
                {
                    enemy_info.text += "(小妖)";
                }else if (enemyclass.enemy_type == enemy_types.elite)
                {
                    enemy_info.text += "(妖物头目)";
                }
                else
                {
                    enemy_info.text += "(大妖/妖王)";
                }
                // Indices 16, 38, 39, 40 and 42 replace the sprite with special_sprite entries
                // 0–4, so that array needs five entries.
                switch (enemy_index)
                {
                    case 16:
                        enemy_image.sprite = special_sprite[0];
                        break;
                    case 38:
                        enemy_image.sprite = special_sprite[1];
                        break;
                    case 39:
                        enemy_image.sprite = special_sprite[2];
                        break;
                    case 40:
                        enemy_image.sprite = special_sprite[3];
                        break;
                    case 42:
                        enemy_image.sprite = special_sprite[4];
                        break;
                }
                // Keeps the aspect ratio: a 4×2 sprite gives ratio 2 and a size of 200×100, a 1×2
                // sprite gives 100×200, and a square sprite falls into the else branch at 200×200.
                float ratio = enemy_image.sprite.bounds.size.x / enemy_image.sprite.bounds.size.y;
                if (enemy_image.sprite.bounds.size.x > enemy_image.sprite.bounds.size.y)
                {
                    enemy_image.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200 / ratio);
                }
                else
                {
                    enemy_image.GetComponent<RectTransform>().sizeDelta = new Vector2(200 * ratio, 200);
                }
            });
        }
    }
}
