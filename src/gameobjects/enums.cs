// Enums shared by the game scripts. Member order sets the underlying int values, and some code
// relies on it (for example elements.physical == 0 and player_types.fengu == 0), and saves store
// item_type as an int, so do not reorder members.
namespace gameobjects
{
    /// <summary>
    /// An elements field that is never assigned holds physical, the 0 member.
    /// </summary>
    public enum elements
    {
        physical,
        fire,
        water,
        ice,
        thunder,
        wood,
        poison
    }

    /// <summary>
    /// A player_types field that is never assigned reads as fengu.
    /// </summary>
    public enum player_types
    {
        fengu,
        wanhua,
        shenji,
        kui,
        zhujue
    }

    public enum launcher_ways
    {
        ordinary,
        skill,
        summon
    }

    /// <summary>
    /// The members run from white (0) to red (5), so comparing two ranks as ints follows this
    /// order.
    /// </summary>
    public enum ranks
    {
        white,
        green,
        blue,
        pink,
        gold,
        red
    }

    public enum buff_type
    {
        poison,
        burn,
        slow,
        unstrong,
        palsy,
        shackles,
        parasitic,
        violentBreathe,
        wild_call,
        ground_thorn_hurt,
        tianshu_book_buff,
        bleed
    }

    /// <summary>
    /// none is 2, not 0, so a launcher_form field that is never set reads player, not none.
    /// </summary>
    public enum launcher_form
    {
        player,
        enemy,
        none
    }

    /// <summary>
    /// Here none is 0, so an arm_types field that is never assigned reads none.
    /// </summary>
    public enum arm_types
    {
        none,
        bow,
        magic_plant,
        shenji_crossbow,
        axe,
        magic_stone,
        boomerang_blade,
        fast_sword
    }

    public enum enemy_types
    {
        ordinary,
        elite,
        boss,
        things,
        one_person
    }

    public enum races
    {
        beast,
        plant,
        man_create,
        man,
        old_beast,
        insect,
        ghost,
        nature
    }

    public enum special_map_tag
    {
        baoyan_attack_bomb,
        renoushu_thunder,
        huoshan_bomb,
        huoshantuteng_baofa,
        jiangshi_poison_pool,
        yangyun_tianzhi,
        duanjianshanzhuang_thunder,
        fastsword_thunder,
        caoyuan_jingjidimian,
        caoyuan_ground_thorn,
        bingchuan_ice_trap,
        bingchuan_ice_box,
        cask,
        kui_skill,
        yangyun_max_skill,
        duanjianshanzhuang_brokensword
    }

    /// <summary>
    /// An unset game_modes field reads first_player.
    /// </summary>
    public enum game_modes
    {
        first_player,
        ordinary,
        world_of_magic_sprite,
        load_game
    }

    /// <summary>
    /// select_map.create_map rolls the weather with Random.Range(0, 3), which covers exactly these
    /// three members; a member added here would never be rolled there.
    /// </summary>
    public enum weather
    {
        rain,
        snow,
        dust_storm
    }

    public enum launcher_my_tag
    {
        huayao_1,
        huayao_2,
        huayao_3,
        huayao_4
    }

    public enum talk_mode
    {
        a_string,
        continue_string,
        boss_start_talk
    }

    public enum small_arm_types
    {
        cane,
        flower,
        katana_long
    }

    public enum object_type
    {
        phantom,
        melt,
        laser
    }

    public enum stringindex_types
    {
        tempdate
    }

    /// <summary>
    /// Only one member, so every making_types value is none.
    /// </summary>
    public enum making_types
    {
        none
    }
}

/// <summary>
/// Declared outside namespace gameobjects, so it sits in the global namespace and needs no using
/// gameobjects.
/// </summary>
public enum item_type
{
    accessory,
    de_prop,
    prop,
    no_point_prop,
    making
}
