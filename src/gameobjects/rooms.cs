/*
 * Models a dungeon map as a list of rooms keyed by grid position, answering every lookup by a
 * linear scan. A room's role comes only from substrings of its name: "boss", "chest", "challenge"
 * or the current event name. have_enemy starts true and set_noenemy sets it false. get_room_sprite
 * paints one minimap cell: it hides cells with no room, turns on door children toward neighbouring
 * rooms and the marker for the current position, then picks an uncleared, cleared or current
 * sprite variant.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace gameobjects
{
    public class rooms
    {
        /// <summary>
        /// Lookups compare position exactly, and the first match in list order wins everywhere
        /// except set_noenemy.
        /// </summary>
        public Vector2Int position;
        public string name;
        public bool have_enemy;
        public bool tips;


        /// <summary>
        /// New rooms start with have_enemy true and an empty name, so find_bossroom, find_chestroom
        /// and find_challengeroom pass over them.
        /// </summary>
        public rooms(Vector2Int _position)
        {
            position = _position;
            name = "";
            have_enemy = true;
            tips = false;
        }

        public rooms(Vector2Int _position, string _name)
        {
            position = _position;
            name = _name;
            have_enemy = true;
            tips = false;
        }

        /// <summary>
        /// Returns true on the first room found at the position.
        /// </summary>
        public static bool exist_room(List<rooms> list_rooms, Vector2Int position)
        {
            foreach (var room in list_rooms)
            {
                if (room.position == position)
                {
                    
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first room whose name contains boss anywhere in it. With none, it returns a
        /// new room at (0,0) that is not in the list, rather than null as find_challengeroom does.
        /// </summary>
        public static rooms find_bossroom(List<rooms> list_rooms)
        {
            foreach (var room in list_rooms)
            {
                if (room.name.Contains("boss"))
                {
                    return room;
                }
            }
            return new rooms(new Vector2Int(0,0));
        }

        public static rooms find_challengeroom(List<rooms> list_rooms)
        {
            foreach (var room in list_rooms)
            {
                if (room.name.Contains("challenge"))
                {
                    return room;
                }
            }
            // Callers must handle null here, unlike the boss and chest lookups.
            return null;
        }

        public static rooms find_chestroom(List<rooms> list_rooms)//寻找宝箱房间
        {
            foreach (var room in list_rooms)
            {
                if (room.name.Contains("chest"))
                {
                    return room;
                }
            }
            // Uses the same fallback as find_bossroom: a new room at (0,0) with an empty name that
            // is not in the list.
            return new rooms(new Vector2Int(0, 0));
        }

        /// <summary>
        /// Gives the first matching room's have_enemy. A position with no room gives false, the
        /// same answer as a cleared room.
        /// </summary>
        public static bool room_haveenemy(List<rooms> list_rooms, Vector2Int position)
        {
            bool have = false;
            foreach (var room in list_rooms)
            {
                if (room.position == position)
                {
                    have = room.have_enemy;
                    break;
                }
            }

            return have;
        }

        /// <summary>
        /// Falls back to a new room at (0,0) with an empty name; changes made to that fallback do
        /// not reach the list.
        /// </summary>
        public static rooms find_room(List<rooms> list_rooms, Vector2Int position)
        {
            rooms result = new rooms(new Vector2Int(0, 0));
            foreach (var room in list_rooms)
            {
                if (room.position == position)
                {
                    result = room;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Clears every room at the position, not only the first, and does nothing when there is
        /// none.
        /// </summary>
        public static void set_noenemy(List<rooms> list_rooms,Vector2Int position)
        {
            foreach (var room in list_rooms)
            {
                if (room.position == position)
                {
                    room.have_enemy = false;
                }
            }
        }

        public static Sprite get_room_sprite(List<rooms> list_rooms, Vector2Int position,GameObject this_object)
        {
            // Each sprite array is indexed 0 for uncleared, 1 for cleared and 2 for the current
            // position. sprite_way uses 0 while this room has enemies and 1 once it is cleared.
            Sprite[] sprite = player_s.instance.default_map_sprites;
            Sprite[] sprite_boss = player_s.instance.boss_map_sprites;
            Sprite[] sprite_event = player_s.instance.event_map_sprites;
            Sprite[] sprite_chest= player_s.instance.chest_map_sprites;
            Sprite[] sprite_way = player_s.instance.small_map_way_sprite;
            Sprite result = null;
            // With no room here, the cell image becomes fully transparent and null is returned;
            // nothing else on the cell changes.
            if (!exist_room(list_rooms, position))
            {
                this_object.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                return result;
            }
            bool left=false, right=false, up=false;//判断是否有相邻的门
            // Door children are fixed by index: 0 for (x, y+1), 1 for (x, y-1), 2 for (x-1, y) and
            // 3 for (x+1, y). This method only turns them on, so a reused cell keeps doors from an
            // earlier call.
            bool down = exist_room(list_rooms, new Vector2Int(position.x, position.y + 1));
            left = exist_room(list_rooms, new Vector2Int(position.x, position.y -1));
            up = exist_room(list_rooms, new Vector2Int(position.x - 1, position.y));
            right = exist_room(list_rooms, new Vector2Int(position.x + 1, position.y));

            if (down)
            {
                this_object.transform.GetChild(0).gameObject.SetActive(true);
                // Door sprites follow this room's have_enemy, not the neighbour's.
                if (room_haveenemy(list_rooms, position))
                {
                    this_object.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = sprite_way[0];
                }
                else
                {
                    this_object.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = sprite_way[1];
                }
            }
            if (left)
            {
                this_object.transform.GetChild(1).gameObject.SetActive(true);
                if (room_haveenemy(list_rooms, position))
                {
                    this_object.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = sprite_way[0];
                }
                else
                {
                    this_object.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = sprite_way[1];
                }
            }
            if (up)
            {
                this_object.transform.GetChild(2).gameObject.SetActive(true);
                if (room_haveenemy(list_rooms, position))
                {
                    this_object.transform.GetChild(2).gameObject.GetComponent<Image>().sprite = sprite_way[0];
                }
                else
                {
                    this_object.transform.GetChild(2).gameObject.GetComponent<Image>().sprite = sprite_way[1];
                }
            }
            if (right)
            {
                this_object.transform.GetChild(3).gameObject.SetActive(true);
                if (room_haveenemy(list_rooms, position))
                {
                    this_object.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = sprite_way[0];
                }
                else
                {
                    this_object.transform.GetChild(3).gameObject.GetComponent<Image>().sprite = sprite_way[1];
                }
            }
            // The current room also turns on child 4, and its sprite ignores have_enemy.
            if (position == player_s.instance.now_position)
            {
                result = sprite[2];
                this_object.transform.GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                if (!room_haveenemy(list_rooms, position))
                {
                    result = sprite[1];
                }
                else
                {
                    result = sprite[0];
                }
            }

            // Role checks run in the order boss, chest, event, so a later match overwrites an
            // earlier one.
            if (find_room(list_rooms,position).name.Contains("boss"))
            {
                if (position == player_s.instance.now_position)
                {
                    result = sprite_boss[2];
                }
                else
                {
                    if (!room_haveenemy(list_rooms, position))
                    {
                        result = sprite_boss[1];
                    }
                    else
                    {
                        result = sprite_boss[0];
                    }
                }
            }
            // A chest room that is not current and still has enemies is not overridden, so it
            // keeps the default sprite[0].
            if (find_room(list_rooms, position).name.Contains("chest"))
            {
                if (position == player_s.instance.now_position)
                {
                    result = sprite_chest[2];
                }
                else if (!room_haveenemy(list_rooms, position))
                {
                    result = sprite_chest[1];
                }
            }
            // The event name comes from select_map.instance.now_event and is matched like the
            // fixed role words. An uncleared event room also keeps the sprite chosen before this
            // check.
            if (find_room(list_rooms, position).name.Contains(select_map.instance.now_event))
            {
                if (position == player_s.instance.now_position)
                {
                    result = sprite_event[2];
                }
                else if(!room_haveenemy(list_rooms, position))
                {
                    result = sprite_event[1];
                }
            }

            return result;
        }

    }


}
