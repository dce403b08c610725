// Scene 1, character select: the controls UI_script finds by name (base_get) and its inspector fields.
using UnityEngine;
using UnityEngine.UI;

public static partial class world
{
    /// <summary>
    /// Builds scene 1 in code. A canvas holds every control that UI_script finds by name, and the
    /// buttons are wired straight to its handlers.
    /// </summary>
    static void build_select()
    {
        GameObject camera = obj("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        GameObject canvas = obj("Canvas", null);
        UI_script ui = canvas.AddComponent<UI_script>();
        ui.collier_button = obj("装饰", canvas, typeof(Image));
        // Seven placeholder sprites, arm_image0 through arm_image6.
        ui.arm_image_array = sprites("arm_image", 7);

        button("焚谷", canvas, "焚谷", ui.button_click1);
        button("万华", canvas, "万华", ui.button_click2);
        button("神机", canvas, "神机", ui.button_click3);
        button("葵", canvas, "葵", ui.button_click4);
        // The weapon slots pass a null label, so they get no Text child.
        button("武器1", canvas, null, ui.armselect1);
        button("武器2", canvas, null, ui.armselect2);
        button("武器3", canvas, null, ui.armselect3);
        obj("武器1背景", canvas, typeof(Image));
        obj("武器2背景", canvas, typeof(Image));
        obj("武器3背景", canvas, typeof(Image));
        text("介绍", canvas, "请选择人物");
        text("技能介绍", canvas);
        // maxValue is the full-bar value, for example 200 for 生命进度条.
        bar("生命进度条", canvas, 200f);
        bar("移速进度条", canvas, 100f);
        bar("攻速进度条", canvas, 2f);
        bar("攻击进度条", canvas, 20f);
        bar("耐久进度条", canvas, 50f);
        button("确定", canvas, "确定", ui.button_yesselect);
        button("返回", canvas, "返回", ui.button_backfirst);
        button("伙伴与皮肤", canvas, "伙伴与皮肤", ui.select_follow_pet);

        // The panel starts inactive, and its sub-panels are parented under it so they hide with
        // it.
        ui.select_follow_pet_skin_plan = hidden(obj("伙伴与皮肤面板", canvas, typeof(Image)));
        ui.select_follow_pet_plan = obj("伙伴", ui.select_follow_pet_skin_plan);
        string[] pets = { "小猪", "飞猪", "骨头", "小蛇", "小爆竹" };
        for (int i = 0; i < pets.Length; i++)
        {
            // pet gives each lambda its own copy, so 小猪 passes 1 and 小爆竹 passes 5. Capturing i
            // directly would hand every button the value left after the loop.
            int pet = i + 1;
            button(pets[i], ui.select_follow_pet_plan, pets[i], () => ui.select_follower_pet(pet));
        }
        // 不带 sits on the outer panel, not on 伙伴, and passes 0 for no pet.
        button("不带", ui.select_follow_pet_skin_plan, "不带", () => ui.select_follower_pet(0));
        ui.select_skin_plan = obj("皮肤", ui.select_follow_pet_skin_plan);
        button("仙子", ui.select_skin_plan, "仙子", () => ui.select_skin(1));
        // 默认皮肤 also sits on the outer panel and passes 0.
        button("默认皮肤", ui.select_follow_pet_skin_plan, "默认皮肤", () => ui.select_skin(0));
    }

    /// <summary>
    /// Only maxValue is set; minValue and value stay as Slider leaves them.
    /// </summary>
    static Slider bar(string name, GameObject parent, float max)
    {
        Slider s = obj(name, parent).AddComponent<Slider>();
        s.maxValue = max;
        return s;
    }
}
