/*
 * Builds and plays short idle conversations for five party characters, keeping a static pool of
 * conversation ids for each one. Each start_*_talk_system method refills one pool with the base
 * ids 0 to n-1, then adds ids from 101 upward according to progress values in the saved polt_data.
 * use_talk_system refills the requested character's pool only when it is empty and draws a random
 * id from it. It then writes the matching speaker keys and lines into the talk_text_list of the
 * scene's player_role, shows its text box and asks it to display. Finally it removes the id, so no
 * id is repeated until the pool is used up.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds only static state and static methods, so the pools last for the whole run and are shared
/// by every caller.
/// </summary>
public class player_role_talk_system
{
    #region fengutalk
    /// <summary>
    /// Number of unconditional fengu conversations; the refill adds ids 0 through this value minus
    /// one, so with 5 the ids are 0, 1, 2, 3, 4, and each needs a matching case in use_talk_system.
    /// </summary>
    private static int fengu_base_talk_num = 5;

    /// <summary>
    /// Remaining fengu conversation ids for the current cycle. It starts empty, which is what makes
    /// the first use_talk_system call for fengu run the refill.
    /// </summary>
    private static List<int> fengu_talk_list = new List<int> ();

    /// <summary>
    /// Rebuilds the fengu pool from scratch. Plot-gated ids are decided from the save data only at
    /// refill time, so progress made later is not seen until the pool has been emptied and
    /// refilled.
    /// </summary>
    public static void start_fengu_talk_system() 
    {
        // Clearing first keeps ids from an earlier cycle from being duplicated if this public
        // method is called on a pool that still has entries.
        fengu_talk_list.Clear();
        // The base ids come first and the plot ids 101 and up follow them; the order has no effect
        // on which id is drawn, because the draw is random.
        for (int i = 0; i < fengu_base_talk_num; i++)
        {
            fengu_talk_list.Add(i);
        }

        // Reads the saved plot progress; fengu_polt_process is indexed 0 to 3 below, so it must
        // hold at least four entries, while canzhang_polt_process is only tested for membership.
        gameobjects.polt_data polt_data = gameobjects.polt_data.load_polt_data();

        // Thresholds are cumulative: with fengu_polt_process[0] equal to 5, both 101 and 102 are
        // added, giving seven ids (0-4, 101, 102); with 3, only 101 is added.
        if(polt_data.fengu_polt_process[0] >= 1)
        {
            fengu_talk_list.Add(101);
        }
        if (polt_data.fengu_polt_process[0] >= 5)
        {
            fengu_talk_list.Add(102);
        }
        // Unlike the counter checks, this one asks whether the value 3 is present in
        // canzhang_polt_process, not whether a stage has been reached.
        if (polt_data.canzhang_polt_process.Contains(3))
        {
            fengu_talk_list.Add(103);
        }
        if (polt_data.fengu_polt_process[1] >= 3)
        {
            fengu_talk_list.Add(104);
        }
        if (polt_data.fengu_polt_process[1] >= 7)
        {
            fengu_talk_list.Add(105);
        }
        // The three checks on index 2 stack the same way, so a value of 8 unlocks 106, 107 and 108
        // at once.
        if (polt_data.fengu_polt_process[2] >= 3)
        {
            fengu_talk_list.Add(106);
        }
        if (polt_data.fengu_polt_process[2] >= 7)
        {
            fengu_talk_list.Add(107);
        }
        if (polt_data.fengu_polt_process[2] >= 8)
        {
            fengu_talk_list.Add(108);
        }
        // Index 3 of fengu_polt_process also gates wanhua 101 at 1 and zhujue 102 at 4, so one
        // counter feeds the pools of three characters.
        if (polt_data.fengu_polt_process[3] >= 3)
        {
            fengu_talk_list.Add(109);
        }

    }
    #endregion fengutalk

    #region wanhuatalk
    /// <summary>
    /// Three unconditional wanhua ids, 0 to 2.
    /// </summary>
    private static int wanhua_base_talk_num = 3;

    private static List<int> wanhua_talk_list= new List<int> ();

    /// <summary>
    /// Refills the wanhua pool with ids 0 to 2 and adds 101 once fengu_polt_process[3] reaches 1,
    /// so this character's plot conversation depends on fengu progress.
    /// </summary>
    public static void start_wanhua_talk_system()
    {
        wanhua_talk_list.Clear();

        for (int i = 0; i < wanhua_base_talk_num; i++)
        {
            wanhua_talk_list.Add(i);
        }

        // Loaded fresh on each refill; only index 3 of fengu_polt_process is consulted here.
        gameobjects.polt_data polt_data = gameobjects.polt_data.load_polt_data();

        if (polt_data.fengu_polt_process[3] >= 1)
        {
            wanhua_talk_list.Add(101);
        }
    }


    #endregion wanhuatalk

    #region shenjitalk
    private static int shenji_base_talk_num = 4;

    private static List<int> shenji_talk_list = new List<int>();

    /// <summary>
    /// Refills the shenji pool with ids 0 to 3 only; no save data is read, so every shenji cycle is
    /// the same four conversations in random order.
    /// </summary>
    public static void start_shenji_talk_system()
    {
        shenji_talk_list.Clear();

        for (int i = 0; i < shenji_base_talk_num; i++)
        {
            shenji_talk_list.Add(i);
        }

        
    }
    #endregion shenjitalk

    #region kuitalk
    private static int kui_base_talk_num = 3;

    private static List<int> kui_talk_list = new List<int>();

    /// <summary>
    /// Refills the kui pool with ids 0 to 2, adding 101 only when canzhang_polt_process contains
    /// the value 1.
    /// </summary>
    public static void start_kui_talk_system()
    {
        kui_talk_list.Clear();

        for (int i = 0;i < kui_base_talk_num; i++)
        {
            kui_talk_list.Add(i);
        }

        gameobjects.polt_data polt_data = gameobjects.polt_data.load_polt_data();

        if (polt_data.canzhang_polt_process.Contains(1))
        {
            kui_talk_list.Add(101);
        }
    }
    #endregion kuitalk

    #region zhujuetalk
    private static int zhujue_base_talk_num = 2;

    private static List<int> zhujue_talk_list = new List<int>();

    /// <summary>
    /// Refills the zhujue pool with ids 0 and 1 and up to three plot ids; 101 and 103 depend on
    /// membership in canzhang_polt_process, and 102 on fengu_polt_process[3] being at least 4.
    /// </summary>
    public static void start_zhujue_talk_system()
    {
        zhujue_talk_list.Clear();

        for(int i =0;i< zhujue_base_talk_num; i++)
        {
            zhujue_talk_list.Add(i);
        }

        // As in the other refills, the save is read each time the pool is rebuilt, not on each
        // conversation.
        gameobjects.polt_data polt_data = gameobjects.polt_data.load_polt_data();

        if (polt_data.canzhang_polt_process.Contains(6))
        {
            zhujue_talk_list.Add(101);
        }
        // A stage threshold on fengu_polt_process, unlike the two membership checks around it.
        if (polt_data.fengu_polt_process[3]>=4)
        {
            zhujue_talk_list.Add(102);
        }
        if (polt_data.canzhang_polt_process.Contains(8))
        {
            zhujue_talk_list.Add(103);
        }
        
    }
    #endregion zhujuetalk

    #region allcharacter
    /// <summary>
    /// Plays one random conversation for the given character. It requires a player_role in the
    /// loaded scene, found with FindObjectOfType on each use. The first switch makes sure the pool
    /// has entries; the second builds and shows the dialogue. A player type outside the five
    /// handled cases matches neither switch, so nothing happens beyond the name lookup.
    /// </summary>
    public static void use_talk_system(gameobjects.player_types p)
    {
        // The name is read once per call and used both inside lines and as the protagonist's
        // speaker key, so it should be set before a conversation starts.
        string player_name = GameObject.FindObjectOfType<player_role>().player_name;

        switch(p)
        {
            case gameobjects.player_types.fengu:
                {
                    // Refilling only on an empty pool gives cycles without repeats: every id in a
                    // cycle is shown once before any is shown again.
                    if (fengu_talk_list.Count == 0)
                    {
                        start_fengu_talk_system();
                    }
                    break;
                }
            case gameobjects.player_types.wanhua:
                {
                    if (wanhua_talk_list.Count == 0)
                    {
                        start_wanhua_talk_system();
                    }
                    break;
                }
            case gameobjects.player_types.shenji:
                {
                    if (shenji_talk_list.Count == 0)
                    {
                        start_shenji_talk_system();
                    }
                    break;
                }
            case gameobjects.player_types.kui:
                {
                    if (kui_talk_list.Count == 0)
                    {
                        start_kui_talk_system();
                    }
                    break;
                }
            case gameobjects.player_types.zhujue:
                {
                    if (zhujue_talk_list.Count == 0)
                    {
                        start_zhujue_talk_system();
                    }
                    break;
                }
        }

        // An index into the pool, not a conversation id; each branch overwrites it before use.
        int select = 0;

        // By this point the matching pool is non-empty, so none of the draws below can be taken
        // from an empty range.
        switch (p)
        {
            case gameobjects.player_types.fengu:
                {
                    // The int overload of Random.Range excludes its upper bound, so with 7 entries
                    // the result is 0 to 6, always a valid index; the refill guarantees at least
                    // fengu_base_talk_num entries.
                    select = UnityEngine.Random.Range(0, fengu_talk_list.Count);

                    // This list belongs to player_role and is edited in place rather than
                    // replaced, so player_role sees the new content through its own field.
                    List<string> talk_text_list= GameObject.FindObjectOfType<player_role>().talk_text_list;
                    GameObject talk_text_box = GameObject.FindObjectOfType<player_role>().talk_text_box;

                    // Clearing drops whatever a previous conversation left in the list before the
                    // new entries are appended.
                    talk_text_list.Clear();
                    // The box is activated in the same call that fills the text, so it is visible
                    // by the time display is requested.
                    talk_text_box.SetActive(true);

                    #region 焚谷对话
                    // Entries alternate speaker key and line: each line of text is preceded by the
                    // key of who says it, here "fengu", while player_name marks lines spoken by
                    // the player character.
                    talk_text_list.Add("fengu");
                    // Switches on the stored id, not on select; an id with no case adds no text,
                    // leaving only the opening speaker key and the end entries.
                    switch (fengu_talk_list[select])
                    {
                        #region 普通对话
                        case 0:
                            talk_text_list.Add("好想去吃小猪排啊，不知道什么时候才能出战打猎");
                            break;
                        case 1:
                            talk_text_list.Add("你信仰焚谷之神吗，虽然他被别人称为邪神，但那并不是真的焚谷神哦。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("迟早有一天我要亲手毁灭那个伪神！");
                            break;
                        case 2:
                            talk_text_list.Add("最近感应焚谷之神的力量变弱了，难道是因为我献祭的贡品变少的缘故吗.");
                            talk_text_list.Add("fengu");
                            // player_name is joined into the line when the conversation is built,
                            // so the text uses whatever name is current at draw time.
                            talk_text_list.Add("这可不行，"+player_name+"快安排我出战吧!");
                            break;
                        case 3:
                            talk_text_list.Add("式神……虽然葵给我讲解了很多遍，但我觉得这不就是妖怪嘛，而且还不能吃的那种……");
                            break;
                        case 4:
                            talk_text_list.Add("焚谷么，那并不是我的名字。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("只是在我们重生的时候" + player_name + "用我们生前的派别能力暂时作为名字一样的代号使用罢了");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("变成人偶重生的代价并不简单，人偶往往只能记得自己执念最深的事物。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("执念最深的事物通常就是导致自己死亡的原因吧，但是我对自己死亡的记忆很模糊...");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("只记得自己从一个很高的悬崖上摔了下来，心好痛，远远超过身体上的伤痛");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("没了 눈_눈 说了这么久有点饿了，你有小猪排吗");
                            break;
                        #endregion 普通对话
                        #region 剧情对话

                        //阳云相关
                        case 101:
                            talk_text_list.Add("阳云，那个背叛我的人，我要把他献祭给焚谷之神。");
                            break;
                        //八卦卫相关
                        case 102:
                            talk_text_list.Add("山海司的八卦卫么，感觉没有寻常大妖强吧，居然也敢为我的安全着想，真是不自量力。");
                            break;
                        //关于焚谷教派
                        case 103:
                            talk_text_list.Add("千焱山——那是焚谷教的总坛，同时也是最接近焚谷神的地方了。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("我被师父收养后就一直呆在那里，很少离开过千焱山（说到这里时焚谷的眼神有些落寞）");
                            break;
                        //野猪族长相关
                        case 104:
                            talk_text_list.Add("变成人偶之后我的实力跟以前相比真是天壤之别，上次碰见的那个野猪王我只是用手接了");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("一下它的斧子就震断了我的胳膊。不就是野猪们的头头嘛，要是我有生前的力量我能打十个。");
                            break;
                        //名字相关
                        case 105:
                            talk_text_list.Add("我叫顾舒但我不姓顾哦。师父说碰到我的时候因为父母都被妖物杀死了所以也不知道我姓什么，");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("只是给我起名叫顾舒。师父也常说让我做自己，不必拘泥于姓氏，所以我便是一个有名无姓之人了。");
                            break;
                        //海媚和巧雪相关
                        case 106:
                            talk_text_list.Add("竟然连巧雪姐也变成了那个样子，难道我在焚谷教的一切都是虚假的陷阱吗。");
                            break;
                        case 107:
                            // The first line belongs to the opening fengu key, then the speaker
                            // changes to player_name for one line and back to fengu, so a single
                            // conversation can mix speakers.
                            talk_text_list.Add("...");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("从你的遭遇来说看起来他们二人入魔还未深，可能还有得救。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("谁会想着要救他们啊，三番五次地骗我，太可恶了。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("内心：真的吗，说不定他们根本就不想害我和师父，都是魔罗控制的他们也说不定。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("没错，就是这样。（逐步在说服自己）");
                            break;
                        //关于死亡和复活
                        case 108:
                            talk_text_list.Add("虽然变成人偶之后会失去绝大部分生前的记忆但只有从生魂变成人偶之魂才会造成失忆。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("身为人偶死后再复活就不会有什么副作用啦。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("配合引魂符只要不遭遇到特别危险的情况我们也算是“不死不灭”了。");
                            break;
                        //交付焚谷神印记
                        case 109:
                            talk_text_list.Add("有件事还要请你原谅，胤华……之前问你想不想要焚谷神的印记其实是在试探你.");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("要是你也跟阳云一样的话我就……我真的好卑鄙，怎么能不信任你呢.");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("杀了我么，没关系，任谁经历那样残酷的事情都会有点疑心的，我并不怪你。");
                            talk_text_list.Add("fengu");
                            talk_text_list.Add("呜——胤华真好，以后新烤的小猪排都先给你吃。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("（内心：没了焚谷神，她的世界里只剩食物了吗）");
                            break;
                            #endregion 剧情对话
                    }
                    // Every branch closes its list with two "end" entries after the last line and
                    // before display_talkstring_button is called, so the list is complete when
                    // player_role is told to show it.
                    talk_text_list.Add("end");

                    talk_text_list.Add("end");
                    // Called only after the list is fully built; calling it earlier would present
                    // a partial list.
                    GameObject.FindObjectOfType<player_role>().display_talkstring_button();
                    #endregion 焚谷对话

                    // Removing by index after display takes this id out of the cycle; later
                    // entries shift down one place, which does not matter because the next pick is
                    // random. When the last id goes, the next call triggers a refill.
                    fengu_talk_list.RemoveAt(select);
                    break;
                }
            case gameobjects.player_types.wanhua:
                {
                    // Same flow as the fengu branch: draw an index, clear, show the box, build
                    // alternating speaker and line entries, append the end entries, display, then
                    // remove the id.
                    select = UnityEngine.Random.Range(0, wanhua_talk_list.Count);

                    List<string> talk_text_list = GameObject.FindObjectOfType<player_role>().talk_text_list;
                    GameObject talk_text_box = GameObject.FindObjectOfType<player_role>().talk_text_box;

                    talk_text_list.Clear();
                    talk_text_box.SetActive(true);

                    #region 万华对话
                    talk_text_list.Add("wanhua");
                    // Only ids 0 to 2 and 101 have cases, matching everything
                    // start_wanhua_talk_system can put in the pool.
                    switch (wanhua_talk_list[select])
                    {
                        #region 普通对话
                        case 0:
                            talk_text_list.Add("每次看到生命凋零就会很难受，但是如果不杀死妖物，就无法拯救更多的人");
                            break;
                        case 1:
                            talk_text_list.Add("有时候不太喜欢焚谷的做事方式，一个女孩子整天打打杀杀和吃吃吃真是太奇怪了");
                            break;
                        case 2:
                            talk_text_list.Add("葵看起来有些想家了，总是去最近神秘出现的废弃神社那里看樱花。");
                            talk_text_list.Add("wanhua");
                            talk_text_list.Add("我可以尝试在周围种出这种樱花树，这样或许会缓解葵的思念");
                            talk_text_list.Add("wanhua");
                            talk_text_list.Add("不过这种瀛州的樱花跟以前接触的植物都不一样，还需要些时间才能掌握它的生长方式呢");
                            break;
                        #endregion 普通对话
                        #region 剧情对话
                        //和以前有什么区别呢
                        case 101:
                            talk_text_list.Add("我也说不出哪里变了，总觉得焚谷自从上次“告别过去”之后变得更理智又有点成熟了呢。");
                            break;
                            #endregion 剧情对话
                    }
                    talk_text_list.Add("end");

                    talk_text_list.Add("end");
                    GameObject.FindObjectOfType<player_role>().display_talkstring_button();
                    #endregion 万华对话

                    wanhua_talk_list.RemoveAt(select);
                    break;
                }
            case gameobjects.player_types.shenji:
                {
                    select = UnityEngine.Random.Range(0, shenji_talk_list.Count);

                    List<string> talk_text_list = GameObject.FindObjectOfType<player_role>().talk_text_list;
                    GameObject talk_text_box = GameObject.FindObjectOfType<player_role>().talk_text_box;

                    talk_text_list.Clear();
                    talk_text_box.SetActive(true);

                    #region 神机对话
                    talk_text_list.Add("shenji");
                    // Cases cover 0 to 3, the full shenji pool, since its refill never adds plot
                    // ids.
                    switch (shenji_talk_list[select])
                    {
                        #region 普通对话
                        case 0:
                            talk_text_list.Add("连弩射击速度太慢了，还是需要更多的改良。");
                            break;
                        case 1:
                            talk_text_list.Add("有一次我在除妖时看到过一只妖力强大的荆棘妖长的好像万华.");
                            talk_text_list.Add("shenji");
                            talk_text_list.Add("她们是不是有什么关联，要不要告诉万华呢");
                            break;
                        case 2:
                            talk_text_list.Add("野猪王的战斧好强，焚谷的战斧跟它的比起来差的不是一点半点。");
                            break;
                        case 3:
                            talk_text_list.Add("好可惜幻术妖境关闭了，那些式神使我的罡气强大了不少");
                            talk_text_list.Add("shenji");
                            talk_text_list.Add("不过听说葵要结合大妖之力碎片创造一种新的幻境供我们锻炼");
                            talk_text_list.Add("shenji");
                            talk_text_list.Add("希望新的幻境会比现在更好");
                            break;
                            #endregion 普通对话

                    }
                    talk_text_list.Add("end");

                    talk_text_list.Add("end");
                    GameObject.FindObjectOfType<player_role>().display_talkstring_button();
                    #endregion 神机对话

                    shenji_talk_list.RemoveAt(select);
                    break;
                }
            case gameobjects.player_types.kui:
                {
                    select = UnityEngine.Random.Range(0, kui_talk_list.Count);

                    List<string> talk_text_list = GameObject.FindObjectOfType<player_role>().talk_text_list;
                    GameObject talk_text_box = GameObject.FindObjectOfType<player_role>().talk_text_box;

                    talk_text_list.Clear();
                    talk_text_box.SetActive(true);

                    #region 葵对话
                    talk_text_list.Add("kui");
                    // Cases 0 to 2 and 101 match everything the kui refill can add.
                    switch (kui_talk_list[select])
                    {
                        #region 普通对话
                        case 0:
                            talk_text_list.Add("在瀛州这个季节是有好多樱花的……");
                            break;
                        case 1:
                            talk_text_list.Add("感觉有负家族的使命，明明已经修炼了那么久，却还是没有帮到多少的人");
                            break;
                        case 2:
                            talk_text_list.Add("有时仍会在梦中见到恐怖的红影和他那锐利的长剑，已经成了我的心魔了么");
                            talk_text_list.Add("kui");
                            talk_text_list.Add("再次见到他定要将他降伏");
                            break;
                        #endregion 普通对话
                        #region 剧情对话
                        //人偶死亡复活
                        case 101:
                            talk_text_list.Add("成为人偶死亡的话就要永堕地府，在十殿之中受尽刑罚，永世不得超生。");
                            talk_text_list.Add("kui");
                            talk_text_list.Add("与其这样还不如魂飞魄散来得直接。");
                            talk_text_list.Add("kui");
                            // Both parts of this passage splice in player_name, so the text
                            // reflects the current name.
                            talk_text_list.Add("幸好有" + player_name + "制作的引魂符，只要随身携带");
                            talk_text_list.Add("kui");
                            talk_text_list.Add("斩妖除魔时若是不慎被妖物杀死可以通过引魂符将我们的魂魄传送回来以便" + player_name + "再次进行复活。");
                            break;
                        #endregion 剧情对话
                    }
                    talk_text_list.Add("end");

                    talk_text_list.Add("end");
                    GameObject.FindObjectOfType<player_role>().display_talkstring_button();
                    #endregion 葵对话

                    kui_talk_list.RemoveAt(select);
                    break;
                }
            case gameobjects.player_types.zhujue:
                {
                    select = UnityEngine.Random.Range(0, zhujue_talk_list.Count);

                    List<string> talk_text_list = GameObject.FindObjectOfType<player_role>().talk_text_list;
                    GameObject talk_text_box = GameObject.FindObjectOfType<player_role>().talk_text_box;
                    // Only this branch sets is_zhujue, and this class never sets it back to false.
                    GameObject.FindObjectOfType<player_role>().is_zhujue = true;

                    talk_text_list.Clear();
                    talk_text_box.SetActive(true);

                    #region 胤华独白
                    // The protagonist's lines use player_name as the speaker key instead of a
                    // fixed key like the other branches.
                    talk_text_list.Add(player_name);
                    // Cases 0, 1, 101, 102 and 103 match everything start_zhujue_talk_system can
                    // add.
                    switch (zhujue_talk_list[select])
                    {
                        #region 普通对话
                        case 0:
                            talk_text_list.Add("坐在九重天上的帝释天怎么能看到魔罗祸乱苍生而无动于衷呢。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("难道天上的仙神当真对凡间的众生不闻不问吗");
                            break;
                        case 1:
                            talk_text_list.Add("无论是高高在上的天庭还是阴暗无边的地府都不允许亡者复生的事情发生。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("但是，若没有她们的力量又怎么守护妖魔肆虐下的众生呢");
                            break;
                            #endregion 普通对话
                        #region 剧情对话
                        case 101:
                            talk_text_list.Add("魔罗就是罪恶的精华，要是它消亡的话，世间能减少许多的纷争与不义吧。");
                            break;
                        case 102:
                            talk_text_list.Add("看来焚谷神是将成神的信物交给顾舒了，这样的话顾舒只能去九重天寻求帝释天的认可才能成为正神。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("但是以违背六道法则的人偶之躯复活的顾舒真的能到达帝释天的面前吗，不，可能连天梯都上不去…");
                            break;
                        case 103:
                            talk_text_list.Add("四象不仅实力强大还悟性非凡。我曾经不幸跟他们碰上过，");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("他们只需拿出千页书稍加阅览，便能使出自己需要的法术。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("朱雀卫当时只扫过了两眼便能冰冻大河，玄武卫只需片刻就可以使出雷法夷平森林。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("所以说他们的实力不只表现在他们自身，还有他们背后的胤朝加持。");
                            talk_text_list.Add(player_name);
                            talk_text_list.Add("（说到这里胤华不禁叹了口气，转身继续去查阅那些有关阴司的典籍了。）");
                            break;
                            #endregion
                    }
                    talk_text_list.Add("end");

                    talk_text_list.Add("end");
                    GameObject.FindObjectOfType<player_role>().display_talkstring_button();
                    #endregion 胤华独白

                    // As in the other branches, the drawn id leaves the pool, so it is not
                    // repeated until the zhujue pool empties and is rebuilt.
                    zhujue_talk_list.RemoveAt(select);
                    break;
                }
        }

    }
#endregion allcharacter

}
