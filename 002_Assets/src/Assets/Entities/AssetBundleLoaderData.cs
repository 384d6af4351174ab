/*
 * Holds a fixed, static catalogue of downloadable bundles keyed by BundleType, split into two
 * tables: one with each bundle's name and the prefab names inside it, and one with a record per
 * device platform that carries a per-environment download link. The platform-dependent table is
 * built from the platform-independent one by reading each bundle's Name during static
 * initialisation, so the two tables share names and the independent table must be initialised
 * first. GetBundleDataPI returns names and prefabs, and GetBundleDataPD returns the record for the
 * current platform. That record's Link reads the environment from Toolbox.Instance.ServerIP at the
 * moment it is read and falls back to the development entry. Both lookups log an error through
 * Unity and return null when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Carries no instance state: every field is static, and the two lookup methods only read the
    /// static tables, so any instance returns the same results. The tables are built once, when the
    /// type is first used, and nothing in this class changes them afterwards. An exception inside
    /// either initializer, such as a duplicate key or an unknown key read from the independent
    /// table, surfaces as a TypeInitializationException and leaves the type unusable for the rest
    /// of the run.
    /// </summary>
    public class AssetBundleLoaderData
    {
        /// <summary>
        /// Identifies each bundle and is the key of both static tables. Members take implicit
        /// ordinals from their position, starting at zero with aaa_Internal_Main and ending at 30
        /// with TutorialPopups. Inserting a member anywhere shifts the numeric value of every
        /// member after it, so an integer stored before such a change would then name a different
        /// member. aaa_Internal_Main has no entry in the platform-independent table, so
        /// GetBundleDataPI logs an error and returns null for it, while GetBundleDataPD resolves it
        /// like every other member.
        /// </summary>
        public enum BundleType
        {
            //aaa_ -> Internal name marker
            aaa_Internal_Main,

            //aab_ -> Atlas name marker -> aaa_general
            aab_NGUIAtlases_General_1,
            /// <summary>
            /// Ordinal 2. Maps to the bundle named ngui_atlas/ngui_atlas_aaa_general_2, which holds
            /// the single prefab GeneralAtlas_2. Its three platform records take that name from the
            /// independent table rather than repeating it.
            /// </summary>
            aab_NGUIAtlases_General_2,
            /// <summary>
            /// Ordinal 3. Maps to ngui_atlas/ngui_atlas_aaa_general_3 with the single prefab
            /// GeneralAtlas_3. Like the other general atlases, the bundle name carries the
            /// aaa_general part while the member name carries General.
            /// </summary>
            aab_NGUIAtlases_General_3,
            /// <summary>
            /// Ordinal 4. Maps to ngui_atlas/ngui_atlas_aaa_general_4 with the single prefab
            /// GeneralAtlas_4, and has iOS, Android and Windows records with three environment
            /// links each.
            /// </summary>
            aab_NGUIAtlases_General_4,
            /// <summary>
            /// Ordinal 5, the last of the numbered general atlases. Maps to
            /// ngui_atlas/ngui_atlas_aaa_general_5 with prefab GeneralAtlas_5. The next member,
            /// aac_NGUIAtlases_CommunityIcon, therefore takes ordinal 6 and maps to
            /// ngui_atlas/ngui_atlas_community_icons.
            /// </summary>
            aab_NGUIAtlases_General_5,

            //aac_ -> Atlas name marker -> only one bundle
            aac_NGUIAtlases_CommunityIcon,
            /// <summary>
            /// Ordinal 7. Maps to ngui_atlas/ngui_atlas_craft_1 with the single prefab
            /// CraftAtlas_1. For example, GetBundleDataPI(aac_NGUIAtlases_Craft_1).Prefabs[0]
            /// yields CraftAtlas_1.
            /// </summary>
            aac_NGUIAtlases_Craft_1,
            /// <summary>
            /// Ordinal 8. Maps to ngui_atlas/ngui_atlas_customize, holding the single prefab
            /// CustomizeAtlas.
            /// </summary>
            aac_NGUIAtlases_Customize,
            /// <summary>
            /// Ordinal 9. Maps to ngui_atlas/ngui_atlas_kitchen with prefab KitchenAtlas. This is a
            /// separate bundle from the kitchen dish and ingredient atlases that follow.
            /// </summary>
            aac_NGUIAtlases_Kitchen,
            /// <summary>
            /// Ordinal 10. Maps to ngui_atlas/ngui_atlas_kitchen_dish. The prefab inside is named
            /// KitchenDishes, not after the member, so code loading it must take the name from
            /// Prefabs.
            /// </summary>
            aac_NGUIAtlases_KitchenDish,
            /// <summary>
            /// Ordinal 11. Maps to ngui_atlas/ngui_atlas_kitchen_ingridients. The prefab inside is
            /// named KitchenIngredients, spelled differently from this member and its bundle name,
            /// so a search using one spelling will not find the other.
            /// </summary>
            aac_NGUIAtlases_KitchenIngridients,
            /// <summary>
            /// Ordinal 12. Maps to ngui_atlas/ngui_atlas_quest, singular unlike the member name,
            /// with the single prefab QuestAtlas.
            /// </summary>
            aac_NGUIAtlases_Quests,
            /// <summary>
            /// Ordinal 13. Maps to ngui_atlas/ngui_atlas_resources_1, whose single prefab is named
            /// Resources_1 with no Atlas suffix.
            /// </summary>
            aac_NGUIAtlases_Resources_1,
            /// <summary>
            /// Ordinal 14. Maps to ngui_atlas/ngui_atlas_resources_2, whose single prefab is
            /// Resources_2.
            /// </summary>
            aac_NGUIAtlases_Resources_2,
            /// <summary>
            /// Ordinal 15. Maps to ngui_atlas/ngui_atlas_shop_items_1 with prefab ShopItems_1.
            /// </summary>
            aac_NGUIAtlases_ShopItems_1,
            /// <summary>
            /// Ordinal 16. Maps to ngui_atlas/ngui_atlas_shop_items_2 with prefab ShopItems_2.
            /// </summary>
            aac_NGUIAtlases_ShopItems_2,
            /// <summary>
            /// Ordinal 17. Maps to ngui_atlas/ngui_atlas_production_1 with prefab Production_1.
            /// </summary>
            aac_NGUIAtlases_Production_1,
            /// <summary>
            /// Ordinal 18, the last atlas member. Maps to ngui_atlas/ngui_atlas_offer_1 with prefab
            /// OfferAtlas_1. It stands apart from the others in the independent table only by a
            /// blank line and is otherwise built the same way.
            /// </summary>
            aac_NGUIAtlases_Offer_1,

            //Entity_ -> Scene entity name marker
            Entity_Plants,
            /// <summary>
            /// Ordinal 20. Maps to entity_manufactures with 15 prefabs: ManufactureBumpEffect and
            /// ManufactureTent, then thirteen named tf_manufacture_scene_ followed by a suffix. The
            /// bundle name has no folder segment, so its links end directly in the platform folder
            /// followed by entity_manufactures.
            /// </summary>
            Entity_Manufactures,
            /// <summary>
            /// Ordinal 21. Maps to entity_decorations, the largest list with 44 prefabs. The first
            /// two start with an underscore and the rest start with tf_decor_.
            /// </summary>
            Entity_Decorations,
            /// <summary>
            /// Ordinal 22. Maps to entity_beds with 34 prefabs, mixing effect prefabs such as
            /// GrowingBed_CollectedEffect with the Planterable bed variants and the EggProduction
            /// and MilkGrow entries.
            /// </summary>
            Entity_Beds,
            /// <summary>
            /// Ordinal 23. Maps to entity_characters with 25 prefabs: four that start with an
            /// underscore, then 21 lower-case names. The enum puts this member before
            /// Entity_Garbage while the tables list Garbage first; dictionary lookups do not depend
            /// on initializer order.
            /// </summary>
            Entity_Characters,
            /// <summary>
            /// Ordinal 24. Maps to entity_garbage with 13 prefabs, all in lower case, from ash to
            /// wood_water.
            /// </summary>
            Entity_Garbage,
            /// <summary>
            /// Ordinal 25. Maps to entity_plantations with 8 prefabs: plantation_grade and
            /// PlantationSparkles, then six Plantation-prefixed names.
            /// </summary>
            Entity_Plantations,
            /// <summary>
            /// Ordinal 26. Maps to entity_teahouses with 9 prefabs: three that start with teaHouse,
            /// then six that end in TeaHouse.
            /// </summary>
            Entity_TeaHouses,

            //Interface_ backgrounds
            Interface_ComingSoonBackground,
            /// <summary>
            /// Ordinal 28. Maps to interface/offer_background, holding the single prefab BG. The
            /// name's interface/ folder also appears in each link, between the platform folder and
            /// offer_background.
            /// </summary>
            Interface_OfferBackground,

            //something different
            Miscellaneous,
            /// <summary>
            /// Ordinal 30 and the last member, mapping to tutorial_popups with 5 prefabs. A value
            /// above 30 cast to BundleType is in neither table, so both lookups log and return null
            /// for it.
            /// </summary>
            TutorialPopups
        }

        /// <summary>
        /// Describes one downloadable file for one platform: the bundle name, the platform string
        /// it is matched on, and the environment-dependent link. Every instance shown is built in
        /// the static table below, three per BundleType. GetBundleDataPD chooses among a type's
        /// three by comparing Platform with the current platform name.
        /// </summary>
        public class BundleDataPlatformDependent
        {
            /// <summary>
            /// Maps each server environment to one link string. The map is filled once in the
            /// constructor and afterwards only read, by GetLink. Every table entry supplies the
            /// same three environments, GLOBAL_DEV_ADDONS, GLOBAL_DEVELOPMENT and GLOBAL_MASTER,
            /// and GetLink depends on GLOBAL_DEVELOPMENT being present.
            /// </summary>
            public class LinkToFile
            {
                /// <summary>
                /// Holds at most one link per environment. The constructor fills it and GetLink
                /// reads it; nothing else in the class touches it.
                /// </summary>
                private Dictionary<Toolbox.ServerIPType, string> _serverDependentLinks;
                /// <summary>
                /// Takes the pairs as params, so callers list them inline as the table does.
                /// Calling it with no arguments gives an empty array and so an empty map. Passing
                /// null explicitly reaches the guard below. The order of the pairs has no effect on
                /// lookups.
                /// </summary>
                public LinkToFile(params KeyValuePair<Toolbox.ServerIPType, string>[] links)
                {
                    // Created even when no pairs are given, so GetLink always has a map to query
                    // and never dereferences a null field.
                    _serverDependentLinks = new Dictionary<Toolbox.ServerIPType, string>();
                    // A params argument is null only when the caller passes null itself. The map
                    // then stays empty, and any later GetLink call throws KeyNotFoundException at
                    // the development fallback.
                    if (links != null)
                    {
                        // Copies the pairs in order. If an Add throws partway, the exception also
                        // aborts the constructor, so the partly filled object is never handed out.
                        for (int i = 0; i < links.Length; i++)
                        {
                            // Uses Add rather than the indexer, so a repeated environment throws
                            // ArgumentException instead of silently keeping the last link. Inside
                            // the static table, that exception would abort type initialisation.
                            // Values are not checked, so a null link string is stored as given and
                            // returned by GetLink.
                            _serverDependentLinks.Add(links[i].Key, links[i].Value);
                        }
                    }
                }

                /// <summary>
                /// Resolves the link for the environment the game is currently set to. The
                /// environment is read from Toolbox.Instance.ServerIP on every call and is not
                /// cached, so changing it at run time changes later results. Example: with ServerIP
                /// at GLOBAL_MASTER the record's master link is returned; with GLOBAL_DEV_ADDONS,
                /// the dev-addons link; with any value not among the record's keys, the
                /// GLOBAL_DEVELOPMENT link.
                /// </summary>
                public string GetLink()
                {
                    // Starts null. TryGetValue overwrites it either way, setting it to null on a
                    // miss before the fallback below replaces it.
                    string resultValue = null;
                    // Reads the singleton on each call, so Toolbox.Instance must be available
                    // whenever a link is requested. The Link property leads straight here.
                    if (!_serverDependentLinks.TryGetValue(Toolbox.Instance.ServerIP, out resultValue))
                    {
                        // Fallback for any environment that has no entry of its own. The indexer
                        // throws KeyNotFoundException when GLOBAL_DEVELOPMENT is absent, so every
                        // LinkToFile must include that key; every entry in the table does.
                        resultValue = _serverDependentLinks[Toolbox.ServerIPType.GLOBAL_DEVELOPMENT];
                    }
                    // Never null for the table's entries, since each one supplies a non-null
                    // string for every key it has.
                    return resultValue;
                }
            }

            /// <summary>
            /// Null if the constructor received null. Link checks for that and returns null instead
            /// of throwing.
            /// </summary>
            private LinkToFile _linkToFile;

            /// <summary>
            /// Parameter order is name, then platform, then link. The first two are both strings,
            /// so swapping them compiles but makes GetBundleDataPD miss the record. For
            /// aaa_Internal_Main the table passes the platform string for both, so that record's
            /// BundleName equals its Platform, for example iOS and iOS.
            /// </summary>
            public BundleDataPlatformDependent(string bundleName, string platform, LinkToFile link)
            {
                // Stored as given. GetBundleDataPD compares it with == against the current
                // platform name, which is an ordinal, case-sensitive comparison, so ios would not
                // match iOS.
                Platform = platform;
                // For the 30 types other than aaa_Internal_Main, this is the independent table's
                // Name for the same type, for example ngui_atlas/ngui_atlas_craft_1, so both
                // tables report the same name.
                BundleName = bundleName;

                // Kept by reference; the link strings are resolved only when Link is read, not
                // here.
                _linkToFile = link;
            }
            /// <summary>
            /// Set once in the constructor; the private setter blocks changes from outside the
            /// class.
            /// </summary>
            public string Platform { get; private set; }
            /// <summary>
            /// Name of the bundle file. It may include a folder segment such as ngui_atlas/ or
            /// interface/, which also appears in the links.
            /// </summary>
            public string BundleName { get; private set; }
            /// <summary>
            /// Computed on each read instead of being stored, so it reflects the environment
            /// current at that moment. Two reads on either side of a change to ServerIP can return
            /// different links.
            /// </summary>
            public string Link
            {
                get
                {
                    // Returns null when no LinkToFile was given; otherwise it returns what GetLink
                    // returns, including that method's exception when neither the current
                    // environment nor GLOBAL_DEVELOPMENT has an entry.
                    return _linkToFile != null ? _linkToFile.GetLink() : null;
                }
            }
        }

        /// <summary>
        /// Holds the part of a bundle that does not vary by platform: its name and the names of the
        /// prefabs inside it. Like the dependent record, every instance shown is created in a
        /// static table and exposes only properties with private setters.
        /// </summary>
        public class BundleDataPlatformIndependent
        {
            /// <summary>
            /// Neither argument is checked or copied; the array passed in becomes the one Prefabs
            /// returns.
            /// </summary>
            public BundleDataPlatformIndependent(string name, string[] prefabs)
            {
                // The same string the dependent records reuse as their BundleName; they read it
                // from this object during static initialisation.
                Name = name;
                // Stores the caller's array reference, so later element writes by anyone holding
                // that array show up through Prefabs.
                Prefabs = prefabs;
            }
            /// <summary>
            /// Also forms the end of each of the type's links, after the environment root and the
            /// platform folder. For example, Entity_Plants on Android has links ending in
            /// Android/entity_plants.
            /// </summary>
            public string Name { get; private set; }
            /// <summary>
            /// Returns the stored array itself, not a copy, so a caller that writes an element
            /// changes the catalogue for every later GetBundleDataPI call in the process. Lists
            /// range from one entry, BG for Interface_OfferBackground, to 44 for
            /// Entity_Decorations; each atlas bundle holds exactly one.
            /// </summary>
            public string[] Prefabs { get; private set; }
        }

        /// <summary>
        /// Static and built once, the first time the type is used. It is declared before the
        /// dependent table because static field initializers run in textual order and the dependent
        /// table's initializer reads this one by key. With the order reversed, this field would
        /// still be null at that point and initialisation would fail with a NullReferenceException
        /// wrapped in TypeInitializationException. It holds 30 entries, every BundleType except
        /// aaa_Internal_Main; a duplicate key would throw ArgumentException during initialisation.
        /// </summary>
        private static Dictionary<BundleType, BundleDataPlatformIndependent> _bundlesPlatformIndependentData = new Dictionary<BundleType, BundleDataPlatformIndependent>()
        {
            { BundleType.aab_NGUIAtlases_General_1, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_aaa_general_1", new string[] { "GeneralAtlas_1" }) },
            { BundleType.aab_NGUIAtlases_General_2, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_aaa_general_2", new string[] { "GeneralAtlas_2" }) },
            { BundleType.aab_NGUIAtlases_General_3, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_aaa_general_3", new string[] { "GeneralAtlas_3" }) },
            { BundleType.aab_NGUIAtlases_General_4, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_aaa_general_4", new string[] { "GeneralAtlas_4" }) },
            { BundleType.aab_NGUIAtlases_General_5, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_aaa_general_5", new string[] { "GeneralAtlas_5" }) },

            { BundleType.aac_NGUIAtlases_CommunityIcon, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_community_icons", new string[] { "CommunityIconsAtlas" }) },
            { BundleType.aac_NGUIAtlases_Craft_1, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_craft_1", new string[] { "CraftAtlas_1" }) },
            { BundleType.aac_NGUIAtlases_Customize, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_customize", new string[] { "CustomizeAtlas" }) },
            { BundleType.aac_NGUIAtlases_Kitchen, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_kitchen", new string[] { "KitchenAtlas" }) },
            { BundleType.aac_NGUIAtlases_KitchenDish, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_kitchen_dish", new string[] { "KitchenDishes" }) },
            { BundleType.aac_NGUIAtlases_KitchenIngridients, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_kitchen_ingridients", new string[] { "KitchenIngredients" }) },
            { BundleType.aac_NGUIAtlases_Quests, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_quest", new string[] { "QuestAtlas" }) },
            { BundleType.aac_NGUIAtlases_Resources_1, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_resources_1", new string[] { "Resources_1" }) },
            { BundleType.aac_NGUIAtlases_Resources_2, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_resources_2", new string[] { "Resources_2" }) },
            { BundleType.aac_NGUIAtlases_ShopItems_1, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_shop_items_1", new string[] { "ShopItems_1" }) },
            { BundleType.aac_NGUIAtlases_ShopItems_2, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_shop_items_2", new string[] { "ShopItems_2" }) },
            { BundleType.aac_NGUIAtlases_Production_1, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_production_1", new string[] { "Production_1" }) },

            { BundleType.aac_NGUIAtlases_Offer_1, new BundleDataPlatformIndependent("ngui_atlas/ngui_atlas_offer_1", new string[] { "OfferAtlas_1" }) },

            { BundleType.Entity_Plants, new BundleDataPlatformIndependent("entity_plants", new string[]
                {
                    "Plant_ReadyToCollect", "TreeBushCutEffect", "TreeBushDieEffect", "TreeBushSign",
                    "tf_tree_scene_almond", "tf_tree_scene_apple", "tf_tree_scene_avocado", "tf_tree_scene_banana",
                    "tf_tree_scene_blackberry", "tf_tree_scene_cherry", "tf_tree_scene_cocoa", "tf_tree_scene_coconut",
                    "tf_tree_scene_cowberry", "tf_tree_scene_grapes", "tf_tree_scene_lemon", "tf_tree_scene_mango",
                    "tf_tree_scene_oliva", "tf_tree_scene_orange", "tf_tree_scene_pineapple", "tf_tree_scene_raspberry"
                })
            },
            { BundleType.Entity_Manufactures, new BundleDataPlatformIndependent("entity_manufactures", new string[]
                {
                    "ManufactureBumpEffect", "ManufactureTent", "tf_manufacture_scene_apiary",
                    "tf_manufacture_scene_bread", "tf_manufacture_scene_coctail", "tf_manufacture_scene_fish",
                    "tf_manufacture_scene_loom", "tf_manufacture_scene_milk", "tf_manufacture_scene_mill",
                    "tf_manufacture_scene_noodle", "tf_manufacture_scene_owen", "tf_manufacture_scene_salad",
                    "tf_manufacture_scene_soup", "tf_manufacture_scene_wok", "tf_manufacture_scene_workroom"
                })
            },
            { BundleType.Entity_Decorations, new BundleDataPlatformIndependent("entity_decorations", new string[]
                {
                    "_tf_decor_fence_main", "_tf_decor_static_main",

                    "tf_decor_a_air_arch", "tf_decor_a_arch_fire", "tf_decor_a_arch_land", "tf_decor_a_bristol_ruby",
                    "tf_decor_a_cloudmaker", "tf_decor_a_dark_fountain", "tf_decor_a_deutz_purple",
                    "tf_decor_a_fireplace", "tf_decor_a_fish_fountain", "tf_decor_a_flowerpot_water",
                    "tf_decor_a_red_bird_house", "tf_decor_a_red_lantern", "tf_decor_a_small_red_lantern",
                    "tf_decor_a_wheelbarrow_flowers", "tf_decor_aquarium", "tf_decor_bamboo_fountain",
                    "tf_decor_blue_bird_house", "tf_decor_blue_bush", "tf_decor_book", "tf_decor_butterflies",
                    "tf_decor_column_flowers", "tf_decor_deutz_purple", "tf_decor_flower_tent", "tf_decor_flowers_hang",
                    "tf_decor_fontain_birds", "tf_decor_fontain_dolphin", "tf_decor_lamp_dark", "tf_decor_lamp_light",
                    "tf_decor_little_pond", "tf_decor_love_tree", "tf_decor_nuytsiya", "tf_decor_palmtree",
                    "tf_decor_pink_bush", "tf_decor_pond_with_lilly", "tf_decor_pond_with_rock", "tf_decor_purple_tree",
                    "tf_decor_red_bush", "tf_decor_rose_bush", "tf_decor_sakura", "tf_decor_taxus_baccata",
                    "tf_decor_waterpool", "tf_decor_wind_toy"
                })
            },
            { BundleType.Entity_Beds, new BundleDataPlatformIndependent("entity_beds", new string[]
                {
                    "GrowingBed_CollectedEffect", "GrowingBed_ReadyToCollect", "GrowingBed_WaterCollectEffect",
                    "tf_garden_bed_scene_earth", "tf_milk_tree_bed", "tf_egg_tree_bed", "Planterable_BedBeans",
                    "Planterable_BedCabbage", "Planterable_BedCarrot", "Planterable_BedChilly", "Planterable_BedClay",
                    "Planterable_BedCotton", "Planterable_BedCrab", "Planterable_BedGarlic", "Planterable_BedGinger",
                    "Planterable_BedLotus", "Planterable_BedNori", "Planterable_BedOnion", "Planterable_BedOysters",
                    "Planterable_BedPears", "Planterable_BedSalmon", "Planterable_BedSand", "Planterable_BedSesame",
                    "Planterable_BedShrimps", "Planterable_BedSoy", "Planterable_BedStrawberry", "Planterable_BedTomato",
                    "PlanterableCorn", "PlanterableFlowers", "PlanterableGreen", "PlanterableRise", "PlanterableWheat",
                    "EggProduction", "MilkGrow"
                })
            },
            { BundleType.Entity_Garbage, new BundleDataPlatformIndependent("entity_garbage", new string[]
                {
                    "ash", "boat", "broken_bench", "broken_table", "fire", "puddle_large", "skeleton", "stenoes_water1",
                    "stones_large", "warrior", "wood_large", "wood_stones", "wood_water"
                })
            },
            { BundleType.Entity_Characters, new BundleDataPlatformIndependent("entity_characters", new string[]
                {
                    "_CharacterCameraRenderer", "_CharacterDialogView", "_CharacterFieldView", "_CharacterQuestBuble",
                    "argali", "benga", "buanzu", "crafty", "dust_hummer", "gaur", "koala", "luri", "marhur", "panda",
                    "tarsi", "tiger", "chiry", "roxy", "irbis", "bear", "lemur", "koala_girl", "argali_sister", "bear_black", "otter"
                })
            },
            { BundleType.Entity_Plantations,  new BundleDataPlatformIndependent("entity_plantations", new string[]
                {
                    "plantation_grade", "PlantationSparkles",
                    "PlantationCave", "PlantationLabyrinth", "PlantationVolcano", "PlantationAir", "PlantationRiver", "PlantationMoon"
                })
            },
            {
                BundleType.Entity_TeaHouses, new BundleDataPlatformIndependent("entity_teahouses", new string[]
                {
                    "teaHouseGradeEffect", "teaHouseReadyEffect", "teaHouseWorkEffect",
                    "EarthTeaHouse", "FireTeaHouse", "LightTeaHouse", "AirTeaHouse", "WaterTeaHouse", "DarkTeaHouse"
                })
            },
            {
                BundleType.Interface_ComingSoonBackground, new BundleDataPlatformIndependent("interface/coming_soon_background", new string[]
                {
                    "tf_tiser_altar", "tf_tiser_cave", "tf_tiser_customiz",
                    "tf_tiser_event", "tf_tiser_island", "tf_tiser_kitchen",
                    "tf_tiser_lake", "tf_tiser_library", "tf_tiser_maze",
                    "tf_tiser_merchart", "tf_tiser_shop", "tf_tiser_tea_ceremony",
                    "tf_tiser_team", "tf_tiser_temple", "tf_tiser_volcano"
                })
            },
            {
                BundleType.Interface_OfferBackground, new BundleDataPlatformIndependent("interface/offer_background", new string[]
                {
                    "BG"
                })
            },
            {
                BundleType.Miscellaneous, new BundleDataPlatformIndependent("miscellaneous", new string[]
                {
                    "internal_user_avatar_default", "internal_user_avatar_bot_001_001", "sleep_effect"
                })
            },
            {
                BundleType.TutorialPopups, new BundleDataPlatformIndependent("tutorial_popups", new string[]
                {
                    "_PopupUIAnimationCameraRenderer", "TutorialPopUpGather", "TutorialPopUpPlant", "TutorialPopUpProduce", "TutorialPopUpMilk"
                })
            }
        };

        /// <summary>
        /// One of the three strings that identify a platform record. GetBundleDataPD finds a record
        /// only when one of these equals the current platform name exactly, including case. The
        /// strings also serve as the bundle names of aaa_Internal_Main's three records.
        /// </summary>
        private const string _iOSPlatform = "iOS";
        /// <summary>
        /// Key of the Android records. Because it is a const, its value is fixed at compile time,
        /// so the table initializer below can use it regardless of where it is declared.
        /// </summary>
        private const string _AndroidPlatform = "Android";
        /// <summary>
        /// Key of the Windows records. A platform name other than these three strings matches no
        /// record, and every GetBundleDataPD call then logs an error and returns null.
        /// </summary>
        private const string _WindowsPlatform = "Windows";

        /// <summary>
        /// Holds 31 entries, one per BundleType, each a list of three records in the order iOS,
        /// Android, Windows. That order does not affect matching because Find compares by Platform,
        /// though if two records shared a platform Find would return the first. Each record's
        /// BundleName is read from the independent table by key, so adding a type here without
        /// first adding it there throws KeyNotFoundException during type initialisation. Every link
        /// is built from the environment root, then the platform folder, then the bundle name.
        /// </summary>
        private static Dictionary<BundleType, List<BundleDataPlatformDependent>> _bundlesPlatformDependentData = new Dictionary<BundleType, List<BundleDataPlatformDependent>>()
        {
            { BundleType.aaa_Internal_Main, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_iOSPlatform, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/iOS"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/iOS"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/iOS")
                        )),
                    new BundleDataPlatformDependent(_AndroidPlatform, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/Android"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/Android"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/Android")
                        )),
                    new BundleDataPlatformDependent(_WindowsPlatform, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/Windows"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/Windows"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/Windows")
                        )),
                }
            },
            { BundleType.aab_NGUIAtlases_General_1, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_1].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_aaa_general_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_aaa_general_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_aaa_general_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_1].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_aaa_general_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_aaa_general_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_aaa_general_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_1].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_aaa_general_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_aaa_general_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_aaa_general_1")
                        )),
                }
            },
            { BundleType.aab_NGUIAtlases_General_2, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_2].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_aaa_general_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_aaa_general_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_aaa_general_2")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_2].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_aaa_general_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_aaa_general_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_aaa_general_2")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_2].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_aaa_general_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_aaa_general_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_aaa_general_2")
                        )),
                }
            },
            { BundleType.aab_NGUIAtlases_General_3, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_3].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_aaa_general_3"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_aaa_general_3"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_aaa_general_3")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_3].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_aaa_general_3"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_aaa_general_3"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_aaa_general_3")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_3].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_aaa_general_3"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_aaa_general_3"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_aaa_general_3")
                        )),
                }
            },
            { BundleType.aab_NGUIAtlases_General_4, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_4].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_aaa_general_4"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_aaa_general_4"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_aaa_general_4")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_4].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_aaa_general_4"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_aaa_general_4"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_aaa_general_4")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_4].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_aaa_general_4"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_aaa_general_4"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_aaa_general_4")
                        )),
                }

            },
            { BundleType.aab_NGUIAtlases_General_5, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_5].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_aaa_general_5"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_aaa_general_5"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_aaa_general_5")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_5].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_aaa_general_5"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_aaa_general_5"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_aaa_general_5")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aab_NGUIAtlases_General_5].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_aaa_general_5"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_aaa_general_5"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_aaa_general_5")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_CommunityIcon, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_CommunityIcon].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_community_icons"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_community_icons"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_community_icons")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_CommunityIcon].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_community_icons"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_community_icons"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_community_icons")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_CommunityIcon].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_community_icons"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_community_icons"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_community_icons")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Craft_1, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Craft_1].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_craft_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_craft_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_craft_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Craft_1].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_craft_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_craft_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_craft_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Craft_1].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_craft_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_craft_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_craft_1")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Customize, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Customize].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_customize"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_customize"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_customize")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Customize].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_customize"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_customize"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_customize")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Customize].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_customize"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_customize"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_customize")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Kitchen, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Kitchen].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_kitchen"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_kitchen"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_kitchen")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Kitchen].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_kitchen"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_kitchen"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_kitchen")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Kitchen].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_kitchen"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_kitchen"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_kitchen")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_KitchenDish, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_KitchenDish].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_kitchen_dish"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_kitchen_dish"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_kitchen_dish")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_KitchenDish].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_kitchen_dish"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_kitchen_dish"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_kitchen_dish")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_KitchenDish].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_kitchen_dish"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_kitchen_dish"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_kitchen_dish")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_KitchenIngridients, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_KitchenIngridients].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_kitchen_ingridients"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_kitchen_ingridients"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_kitchen_ingridients")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_KitchenIngridients].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_kitchen_ingridients"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_kitchen_ingridients"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_kitchen_ingridients")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_KitchenIngridients].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_kitchen_ingridients"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_kitchen_ingridients"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_kitchen_ingridients")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Quests, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Quests].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_quest"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_quest"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_quest")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Quests].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_quest"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_quest"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_quest")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Quests].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_quest"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_quest"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_quest")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Resources_1, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Resources_1].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_resources_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_resources_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_resources_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Resources_1].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_resources_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_resources_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_resources_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Resources_1].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_resources_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_resources_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_resources_1")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Resources_2, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Resources_2].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_resources_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_resources_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_resources_2")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Resources_2].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_resources_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_resources_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_resources_2")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Resources_2].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_resources_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_resources_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_resources_2")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_ShopItems_1, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_ShopItems_1].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_shop_items_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_shop_items_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_shop_items_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_ShopItems_1].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_shop_items_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_shop_items_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_shop_items_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_ShopItems_1].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_shop_items_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_shop_items_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_shop_items_1")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_ShopItems_2, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_ShopItems_2].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_shop_items_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_shop_items_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_shop_items_2")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_ShopItems_2].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_shop_items_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_shop_items_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_shop_items_2")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_ShopItems_2].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_shop_items_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_shop_items_2"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_shop_items_2")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Production_1, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Production_1].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_production_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_production_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_production_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Production_1].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_production_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_production_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_production_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Production_1].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_production_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_production_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_production_1")
                        )),
                }
            },
            { BundleType.aac_NGUIAtlases_Offer_1, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Offer_1].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/ngui_atlas/ngui_atlas_offer_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/ngui_atlas/ngui_atlas_offer_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/ngui_atlas/ngui_atlas_offer_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Offer_1].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/ngui_atlas/ngui_atlas_offer_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/ngui_atlas/ngui_atlas_offer_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/ngui_atlas/ngui_atlas_offer_1")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.aac_NGUIAtlases_Offer_1].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/ngui_atlas/ngui_atlas_offer_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/ngui_atlas/ngui_atlas_offer_1"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/ngui_atlas/ngui_atlas_offer_1")
                        )),
                }
            },
            { BundleType.Entity_Plants, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Plants].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_plants"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_plants"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_plants")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Plants].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_plants"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_plants"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_plants")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Plants].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_plants"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_plants"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_plants")
                        )),
                }
            },
            { BundleType.Entity_Manufactures, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Manufactures].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_manufactures"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_manufactures"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_manufactures")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Manufactures].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_manufactures"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_manufactures"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_manufactures")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Manufactures].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_manufactures"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_manufactures"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_manufactures")
                        )),
                }
            },
            { BundleType.Entity_Decorations, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Decorations].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_decorations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_decorations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_decorations")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Decorations].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_decorations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_decorations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_decorations")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Decorations].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_decorations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_decorations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_decorations")
                        )),
                }
            },
            { BundleType.Entity_Beds, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Beds].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_beds"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_beds"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_beds")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Beds].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_beds"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_beds"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_beds")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Beds].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_beds"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_beds"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_beds")
                        )),
                }
            },
            { BundleType.Entity_Garbage, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Garbage].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_garbage"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_garbage"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_garbage")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Garbage].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_garbage"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_garbage"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_garbage")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Garbage].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_garbage"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_garbage"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_garbage")
                        )),
                }
            },
            { BundleType.Entity_Characters, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Characters].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_characters"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_characters"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_characters")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Characters].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_characters"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_characters"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_characters")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Characters].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_characters"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_characters"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_characters")
                        )),
                }
            },
            { BundleType.Entity_Plantations, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Plantations].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_plantations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_plantations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_plantations")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Plantations].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_plantations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_plantations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_plantations")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_Plantations].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_plantations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_plantations"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_plantations")
                        )),
                }
            },
            { BundleType.Entity_TeaHouses, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_TeaHouses].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/entity_teahouses"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/entity_teahouses"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/entity_teahouses")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_TeaHouses].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/entity_teahouses"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/entity_teahouses"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/entity_teahouses")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Entity_TeaHouses].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/entity_teahouses"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/entity_teahouses"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/entity_teahouses")
                        )),
                }
            },
            { BundleType.Interface_ComingSoonBackground, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Interface_ComingSoonBackground].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/interface/coming_soon_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/interface/coming_soon_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/interface/coming_soon_background")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Interface_ComingSoonBackground].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/interface/coming_soon_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/interface/coming_soon_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/interface/coming_soon_background")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Interface_ComingSoonBackground].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/interface/coming_soon_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/interface/coming_soon_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/interface/coming_soon_background")
                        )),
                }
            },
            { BundleType.Interface_OfferBackground, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Interface_OfferBackground].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/interface/offer_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/interface/offer_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/interface/offer_background")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Interface_OfferBackground].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/interface/offer_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/interface/offer_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/interface/offer_background")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Interface_OfferBackground].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/interface/offer_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/interface/offer_background"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/interface/offer_background")
                        )),
                }
            },
            { BundleType.Miscellaneous, new List<BundleDataPlatformDependent>
                {
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Miscellaneous].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/miscellaneous"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/miscellaneous"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/miscellaneous")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Miscellaneous].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/miscellaneous"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/miscellaneous"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/miscellaneous")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.Miscellaneous].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/miscellaneous"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/miscellaneous"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/miscellaneous")
                        )),
                }
            },
            { BundleType.TutorialPopups, new List<BundleDataPlatformDependent>
            {
                new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.TutorialPopups].Name, _iOSPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/iOS/tutorial_popups"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/iOS/tutorial_popups"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/iOS/tutorial_popups")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.TutorialPopups].Name, _AndroidPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Android/tutorial_popups"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Android/tutorial_popups"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Android/tutorial_popups")
                        )),
                    new BundleDataPlatformDependent(_bundlesPlatformIndependentData[BundleType.TutorialPopups].Name, _WindowsPlatform, new BundleDataPlatformDependent.LinkToFile(
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEV_ADDONS, "https://bundles.example/storage/Brunch_DevAddons/Windows/tutorial_popups"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_DEVELOPMENT, "https://bundles.example/storage/Brunch_Development/Windows/tutorial_popups"),
                        new KeyValuePair<Toolbox.ServerIPType, string>(Toolbox.ServerIPType.GLOBAL_MASTER, "https://bundles.example/storage/Brunch_Master/Windows/tutorial_popups")
                        )),
                }
            }
        };

        /// <summary>
        /// Returns the record of the given type for the platform the game is running on, or null.
        /// It works in two steps: find the type's list, then pick the element whose Platform equals
        /// AssetBundles.Utility.GetPlatformName(). A failure at either step leads to the same
        /// logged error and null result, so callers cannot tell an unknown type from an unmatched
        /// platform and must null-check before reading Link or BundleName.
        /// </summary>
        public BundleDataPlatformDependent GetBundleDataPD(BundleType type)
        {
            // Stays null unless both the type and the platform match.
            BundleDataPlatformDependent result = null;

            // Set by TryGetValue; on a miss it becomes null and is never read.
            List<BundleDataPlatformDependent> bundleData = null;
            // Uses TryGetValue to avoid the KeyNotFoundException the indexer would throw for a
            // type absent from the table, such as an integer outside 0 to 30 cast to BundleType.
            if (_bundlesPlatformDependentData.TryGetValue(type, out bundleData))
            {
                // List.Find scans from the front and returns the first match, or null when none
                // matches. The lambda calls GetPlatformName once for each element it checks, so a
                // lookup makes up to three calls. Example: when that name is Android, Find checks
                // the iOS record, then returns the Android one after two calls.
                result = bundleData.Find(x => x.Platform == AssetBundles.Utility.GetPlatformName());
            }

            // Catches both an unknown type and an unmatched platform.
            if (result == null)
            {
                // Builds the message with ToString, which gives the member name, for example
                // Entity_Beds. For a value outside the enum, ToString gives the number instead,
                // for example 99. The message goes to the Unity console, execution continues, and
                // null is returned.
                UnityEngine.Debug.LogError("Platform depndent bundle data for type " + type.ToString() + " not found. Check AssetBundleLoaderData");
            }

            // Null when the log above fired. Otherwise it is the record held in the static table,
            // the same instance on every call for that type and platform.
            return result;
        }
        /// <summary>
        /// Returns the name and prefab list for a type, independent of platform and environment,
        /// with a single dictionary lookup and no further matching. For aaa_Internal_Main, and for
        /// any value outside the enum, it logs the error and returns null.
        /// </summary>
        public BundleDataPlatformIndependent GetBundleDataPI(BundleType type)
        {
            // Left unassigned here; the out parameter of TryGetValue assigns it on both paths, to
            // null on a miss.
            BundleDataPlatformIndependent result;
            // Ignores the bool result. The null check below detects the miss instead, which works
            // because no stored value is null.
            _bundlesPlatformIndependentData.TryGetValue(type, out result);

            // True for aaa_Internal_Main, the one member with no entry in this table, and for any
            // integer outside 0 to 30 cast to BundleType.
            if (result == null)
            {
                // Follows the same pattern as GetBundleDataPD: the member name goes into the
                // message, for example aaa_Internal_Main, and execution continues to return null.
                UnityEngine.Debug.LogError("Platform indepndent bundle data for type " + type.ToString() + " not found. Check AssetBundleLoaderData");
            }

            // Returns the instance held in the static table. Its Prefabs array is the stored one,
            // so any element a caller changes stays changed for every later lookup.
            return result;
        }
    }
}
