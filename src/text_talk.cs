/*
 * Runs a dialogue box that shows a speaker label, a head portrait and a line of text, in the mode
 * held by this_talkmode. continue_talk and display_boss_talk load a list of speaker, line pairs
 * and show the first pair. Each later call to display_talkstring_button shows the next pair and
 * moves index on by two. A line containing "end" hides the box and sets Time.timeScale to 1; in
 * continue mode it also raises select_map's event_progress and may show a progress tip.
 * display_talkstring_button_one shows a single line that the next call closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class text_talk : MonoBehaviour
{
    /// <summary>
    /// Read as pairs: a speaker entry, then its line. Any speaker text containing "player" means
    /// the current player character.
    /// </summary>
    public List<string> now_talk_string;
    /// <summary>
    /// In continue_string it points at the line of the pair to show, with its speaker at index - 1.
    /// In boss_start_talk it points at the speaker of the pair already shown.
    /// </summary>
    public int index = 0;
    public my_text talk_string;
    public Image talk_head_image;
    /// <summary>
    /// Only tempdate has an effect here: it makes the closing index get saved to
    /// select_map.stringlist_index.
    /// </summary>
    public gameobjects.stringindex_types stringindex_type;
    public gameobjects.talk_mode this_talkmode;
    public void display_talkstring_button()
    {
        if (this_talkmode == gameobjects.talk_mode.a_string)
        {
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }
        else if (this_talkmode == gameobjects.talk_mode.continue_string)
        {
            // Example with [A, hi, player, ok end] and index 1: the first call shows A with hi and
            // sets index to 3. The next call shows the player's label with "ok end" and hides the
            // box in that same call.
            string this_player = null;
            if (now_talk_string[index-1].Contains("player"))
            {
                this_player = get_player_name();
            }
            else
            {
                this_player = now_talk_string[index-1];
            }
            change_head_image(now_talk_string[index-1]);
            talk_string.text = this_player + "      " + now_talk_string[index];
            // Every space becomes a non-breaking space, so wrapping cannot split the label, the
            // gap or the line at a space. The colour tags from get_player_name hold no spaces, so
            // they come through intact.
            talk_string.text = talk_string.text.Replace(" ", "\u00A0");
            // This reads index + 2 only when the list holds it, so the final pair skips the check.
            // The reward only appears when the next line is the last of the first spider
            // conversation outside first_player mode.
            if (datatransf_script.instance.game_mode!=gameobjects.game_modes.first_player && index + 2 < now_talk_string.Count && now_talk_string[index + 2].Contains("end") && select_map.instance.now_event.Contains("event_spider") && select_map.instance.event_progress==0)
            {
                // Random.Range with ints excludes the top value, so one of accessorys[1] to
                // accessorys[4] is given and entry 0 never is. The reward message replaces the
                // dialogue line for this press.
                item this_get_item = player_s.instance.accessorys[Random.Range(1, 5)];
                bag.add_item_to_bag(player_s.instance.real_bag.bag_item, 1, this_get_item);
                talk_string.text = "得到了一个" + this_get_item.name;
            }
            if (now_talk_string[index].Contains("end"))
            {
                // index moves on before it is saved, so the stored value already points at the
                // line of the following pair. That is the same form continue_talk's index
                // parameter takes.
                index += 2;
                if (stringindex_type == gameobjects.stringindex_types.tempdate)
                {
                    select_map.instance.stringlist_index = index;
                }
                gameObject.SetActive(false);
                Time.timeScale = 1f;
                // Progress rises before the tip is chosen, so the conversation that takes it from
                // 0 to 1 shows the first tip of its event.
                select_map.instance.event_progress += 1;
                player_s.instance.event_bool = true;
                // Tips match the exact event name and the new progress value. Other event names,
                // progress outside 1 to 6, or first_player mode show no tip.
                if (datatransf_script.instance.game_mode != gameobjects.game_modes.first_player)
                {
                    if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 1)
                    {
                        datatransf_script.global_tips_display("看来这周围不只有普通妖怪出现，还有某种昆虫类妖怪出没", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 2)
                    {
                        datatransf_script.global_tips_display("看来作乱的妖怪是蜘蛛精了，往后可能还会出现更多，到底要不要管呢", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 3)
                    {
                        datatransf_script.global_tips_display("刚刚那个小蜘蛛精好像说过首领什么的，看来它们是有一个群体呢", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 4)
                    {
                        datatransf_script.global_tips_display("从情况上来看他们在附近应该有一个巢穴", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 5)
                    {
                        datatransf_script.global_tips_display("已经确定了它们的巢穴就在下一个区域", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "event_spider" && select_map.instance.event_progress == 6)
                    {
                        datatransf_script.global_tips_display("看来只要解决了他就能处理这一方的妖患了", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 1)
                    {
                        datatransf_script.global_tips_display("这一片区域都散发着相同的妖力，看来类似的水晶不止一个", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 2)
                    {
                        datatransf_script.global_tips_display("大妖经过战斗产生过剩的妖力影响了这一片的妖物呢，事情有点棘手了", 1f, 1f, 1f);
                    }
                    else if(select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 3)
                    {
                        datatransf_script.global_tips_display("接下来还有几个水晶要处理", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 4)
                    {
                        datatransf_script.global_tips_display("水晶越来越纯净了，看来前面可能就是大妖的战场", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 5)
                    {
                        datatransf_script.global_tips_display("这里看来不是大妖的战场，看来判断有误呢", 1f, 1f, 1f);
                    }
                    else if (select_map.instance.now_event == "power_broke_out" && select_map.instance.event_progress == 6)
                    {
                        datatransf_script.global_tips_display("这里的水晶终于处理完了，拿着收集到的大妖水晶回去问问"+ gameobjects.global_data.load_global_data().player_name + "怎么处理吧", 1f, 1f, 1f);
                    }

                }
                // Returns so the index += 2 below is not applied a second time.
                return;
            }
            index += 2;
        }
        else if (this_talkmode == gameobjects.talk_mode.boss_start_talk)
        {
            // Advance first, then show. display_boss_talk already showed entries 0 and 1, so the
            // first press shows entries 2 and 3.
            index += 2;
            string this_player = null;
            if (now_talk_string[index].Contains("player"))
            {
                this_player = get_player_name();
            }
            else
            {
                this_player = now_talk_string[index];
            }
            change_head_image(now_talk_string[index]);
            talk_string.text = this_player + "      " + now_talk_string[index + 1];
            talk_string.text = talk_string.text.Replace(" ", "\u00A0");
            // On the closing line every enemy whose this_enemy.id is 4 gets Animator integer
            // behivaviour_code set to 1. In scenes whose name contains renoushu, the main camera's
            // orthographic size becomes 11. Both happen before the box hides.
            if (now_talk_string[index + 1].Contains("end"))
            {
                foreach (enemy _enemy in FindObjectsOfType<enemy>())
                {
                    if (_enemy.this_enemy.id == 4)
                    {
                        _enemy.this_enemy.creature_gameobject.GetComponent<Animator>().SetInteger("behivaviour_code", 1);
                    }
                }
                if (SceneManager.GetActiveScene().name.Contains("renoushu"))
                {
                    Camera.main.orthographicSize = 11f;
                }
                gameObject.SetActive(false);
                Time.timeScale = 1f;
            }
        }
    }
    /// <summary>
    /// Switches to a_string, so the next press closes the box instead of advancing. now_talk_string
    /// and index are left as they were.
    /// </summary>
    public void display_talkstring_button_one(string display_string,string name)
    {
        this_talkmode = gameobjects.talk_mode.a_string;
        string this_player = null;
        if (name.Contains("player"))
        {
            this_player = get_player_name();
        }
        else
        {
            this_player = name;
        }
        change_head_image(name);
        talk_string.text = this_player + "      " + display_string;
        talk_string.text = talk_string.text.Replace(" ", "\u00A0");
    }
    /// <summary>
    /// Replaces the list, resets index to 0 and shows entries 0 and 1, so the list needs at least
    /// two entries.
    /// </summary>
    public void display_boss_talk(List<string> boss_talk_string_list)
    {
        this_talkmode = gameobjects.talk_mode.boss_start_talk;
        now_talk_string = boss_talk_string_list;
        index = 0;
        string this_player = null;
        if (now_talk_string[index].Contains("player"))
        {
            this_player = get_player_name();
        }
        else
        {
            this_player = now_talk_string[index];
        }
        change_head_image(now_talk_string[index]);
        talk_string.text = this_player + "      " + now_talk_string[index + 1];
        talk_string.text = talk_string.text.Replace(" ", "\u00A0");
    }
    /// <summary>
    /// Returns a colour-tagged rich-text label for the current player type. fengu has two labels,
    /// chosen by whether fengu_polt_process[1] has reached 1. Any other type leaves the result
    /// null, which string concatenation turns into an empty label.
    /// </summary>
    private string get_player_name()
    {
        string result = null;
        if (player_s.instance.this_player.player_type == gameobjects.player_types.fengu)
        {
            if(gameobjects.polt_data.load_polt_data().fengu_polt_process[1] >= 1)
                result = "<color=#fc5e5e>顾舒</color>";
            else
                result = "<color=#fc5e5e>焚谷</color>";
        }
        if (player_s.instance.this_player.player_type == gameobjects.player_types.wanhua)
        {
            result = "<color=#b7ee6f>万华</color>";
        }
        if (player_s.instance.this_player.player_type == gameobjects.player_types.shenji)
        {
            result = "<color=#5ee6fc>神机</color>";
        }
        if (player_s.instance.this_player.player_type == gameobjects.player_types.kui)
        {
            result = "<color=#000000>葵</color>";
        }
        return result;
    }
    /// <summary>
    /// The speaker checked first gets its own sprite, stretched to 1.08 by 1.32. A "player" speaker
    /// gets entry 0 of the current type's head sprites at scale 1. Any other speaker keeps the
    /// previous line's sprite and scale.
    /// </summary>
    private void change_head_image(string name)
    {
        if (name.Contains("荆棘使者"))
        {
            talk_head_image.sprite = player_s.instance.jingjishizhe_head_picture;
            talk_head_image.transform.localScale = new Vector3(1.08f,1.32f,1f);
        }
        else if (name.Contains("player"))
        {
            switch (player_s.instance.this_player.player_type)
            {
                case gameobjects.player_types.fengu:
                    talk_head_image.sprite = player_s.instance.fengu_head_picture[0];
                    talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case gameobjects.player_types.wanhua:
                    talk_head_image.sprite = player_s.instance.wanhua_head_picture[0];
                    talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case gameobjects.player_types.shenji:
                    talk_head_image.sprite = player_s.instance.shenji_head_picture[0];
                    talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case gameobjects.player_types.kui:
                    talk_head_image.sprite = player_s.instance.kui_head_picture[0];
                    talk_head_image.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
            }
        }
    }

    /// <summary>
    /// Opens select_map.talk_text in continue mode and shows the first pair at once. The mode is
    /// set before display_talkstring_button, which branches on it. The default index of 1 starts at
    /// entries 0 and 1.
    /// </summary>
    public static void continue_talk(List<string> talk_string_list, int index = 1)
    {
        select_map.instance.talk_text.GetComponent<text_talk>().this_talkmode = gameobjects.talk_mode.continue_string;
        select_map.instance.talk_text.SetActive(true);
        select_map.instance.talk_text.GetComponent<text_talk>().now_talk_string = talk_string_list;
        select_map.instance.talk_text.GetComponent<text_talk>().index = index;
        select_map.instance.talk_text.GetComponent<text_talk>().display_talkstring_button();
    }
}
