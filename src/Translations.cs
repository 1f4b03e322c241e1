/*
 * Holds the display strings in two dictionaries, Russian and English, built once by the static
 * constructor before the class is first used. GetValue picks a table from a SystemLanguage,
 * putting Russian, Belarusian and Ukrainian under the Russian table and every other language under
 * English. A key missing from the chosen table falls back to its English entry and then to "-", so
 * an unknown key returns text instead of throwing. Some values are composite format strings for
 * String.Format, and some contain \n escapes that split a label into lines.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Game {
	/// <summary>
	/// Keys are plain strings grouped by prefix: Menu, Inventory, Dialog, Hint, Tutorial and
	/// Loading. Hint keys are numbered 00 to 05, and tutorial keys combine a three-digit level
	/// number with a message number.
	/// </summary>
	public class Translations {
        /// <summary>
        /// Written only by the static constructor; GetValue only reads both tables.
        /// </summary>
        private static Dictionary<string, string> translationsRU;
        private static Dictionary<string, string> translationsEN;

        /// <summary>
        /// Runs once, before the first access to the class. A duplicate key in either initializer
        /// would make Dictionary.Add throw here, and every later use of Translations would then
        /// fail with TypeInitializationException.
        /// </summary>
        static Translations() {
            // Russian table. The LevelID value holds a {0:D3} placeholder, so String.Format with 7
            // yields the number padded as 007. The escaped quotes and \n inside other values are
            // ordinary C# escapes.
            translationsRU = new Dictionary<string, string>() {
                {"MenuContinue", "Играть"},
                {"MenuLevels", "Уровни"},
                {"MenuMoreGames", "Больше игр"},
                {"MenuQuit", "Выход"},
                {"MenuLanguage", "Язык"},
                {"MenuRate", "Оценить"},

                {"LevelID", "Уровень {0:D3}"},

                {"InventoryMenu", "Пауза"},
                {"InventoryHelp", "Помощь"},

                {"DialogQuitTitle", "Выход"},
                {"DialogQuitDescription", "Вы уверены, что хотите покинуть игру?"},
                {"DialogQuitYes", "Да"},
                {"DialogQuitNo", "Нет"},

                {"DialogLanguageTitle", "Язык"},
                {"DialogLevelsTitle", "Уровни"},
                {"DialogPauseTitle", "Пауза"},

                {"DialogContinue", "Продолжить"},
                {"DialogMenu", "Выйти в меню"},
                {"DialogSkip", "Пропустить"},
                {"DialogSounds", "Звуки"},
                {"DialogRestart", "Перезапустить"},

                {"DialogHelpTitle", "Помощь"},
                {"DialogHelpDescription", "Проблемы с игрой? Не можете завершить уровень? Cвяжитесь с нами, и мы обязательно поможем:"},
                {"DialogMoreGames", "Больше интересных игр:"},
                {"DialogMoreGamesChallenge", "100 Дверей Приключение\nБолее 4,000,000 скачиваний!"},
                {"DialogMoreGamesPuzzles", "100 Дверей Головоломки\nБолее 2,000,000 скачиваний!"},

                {"DialogRateDescription", "Нравится игра? Нам очень важно Ваше мнение об игре, оцените игру на Play Market. Это не займёт много времени. Спасибо!"},
                {"DialogRateRate", "Оценить!"},
                {"DialogRateLater", "Позже"},

                {"DialogLastLevelTitle", "Внимание"},
                {"DialogLastLevelDescription", "К сожалению, это последний уровень. Обновление с новыми уровнями уже совсем скоро!"},

                {"Hint", "Подсказка"},
                {"Hint00", "В игре встречаются объекты, которые необходимо перемещать, чтобы пройти уровень. Для этого нажмите на объект и передвигайте его по экрану не отпуская пальца."},
                {"Hint01", "Некоторые объекты необходимо перемещать, чтобы пройти уровень. Нажмите на объект и передвигайте его по экрану, не отпуская пальца."},
                {"Hint02", "Нужна помощь в прохождении? Свяжитесь с нами через социальные сети - мы обязательно поможем! Ссылки на социальные сети Вы можете найти в меню \"Помощь\"."},
                {"Hint03", "Мешают звуки? Вы всегда можете их выключить/включить в меню \"Пауза\"."},
                {"Hint04", "Не можете пройти уровень?  Сложный уровень можно пропустить и вернуться к его прохождению позже. Кнопка \"Пропустить\" в меню \"Пауза\"."},
                {"Hint05", "Понравилась игра? Попробуйте другие наши игры из серии \"100 Дверей\". Ссылки на игры Вы можете найти в меню \"Помощь\"."},

                {"Loading", "Загрузка"},
                {"TapToContinue", "Нажмите в любом месте для продолжения..."},

                {"TutorialContinue", "Продолжить"},
                {"TutorialShowSwitcher", "Показывать обучение"},
                {"TutorialLevel001Message01", "Добро пожаловать в 100 Дверей Приключение 2! Цель - побег из комнаты. Находите способ открыть дверь на каждом уровне, чтобы совершить побег.\nНажмите на кнопку справа от двери."},
                {"TutorialLevel001Message02", "Путь свободень, отлично! Теперь нажмите на лифт, чтобы перейти к следующей комнате."},
                {"TutorialLevel002Message01", "Замечательно! В игре часто встречаются различные рычаги и перемещаемые объекты. Попробуйте потянуть цепь вниз, чтобы открыть дверь."},
                {"TutorialLevel003Message01", "Хорошо! Пришло время познакомиться с предметами инвентаря. Для начала поднимите с пола рычаг (просто нажмите на нём)."},
                {"TutorialLevel003Message02", "Теперь выберите рычаг в инвентаре, нажав на него один раз (обратите внимание, что вокруг выбранного предмета появится окружность)."},
                {"TutorialLevel003Message03", "Нажмите на механизм, чтобы вставить рычаг."},
                {"TutorialLevel003Message04", "Отлично, теперь потяните за рычаг, чтобы открыть дверь!"},
                {"TutorialLevel004Message01", "У Вас отлично получается! Попробуйте пройти следующие два уровня без подсказок."},
                {"TutorialLevel006Message01", "Отлично справляетесь! Небольшая подсказка: не все предметы перемещаются по прямой, попробуйте закатить шарик в центр механизма перемещая палец против часовой стрелки."},
                {"TutorialLevel009Message01", "В игре встречаются предметы, который нужно объединять. Попробуйте выбрать один из предметов в инвентаре, а после другой, чтобы объединить их."},
                {"TutorialLevel009Message02", "Поздравляем! Вы с успехом прошли обучение! Впереди вам предстоит разгадать загадки множества комнат, удачи!"},

                {"KeyboardError", "ОШИБКА"},
            };
            // English table. It also serves as the fallback for any key missing from the Russian
            // table, so such a key still resolves when Russian is selected.
            translationsEN = new Dictionary<string, string>() {
                {"MenuContinue", "Play"},
                {"MenuLevels", "Levels"},
                {"MenuMoreGames", "More games!"},
                {"MenuQuit", "Quit"},
                {"MenuLanguage", "Language"},
                {"MenuRate", "Rate!"},

                {"LevelID", "Level {0:D3}"},

                {"InventoryMenu", "Pause"},
                {"InventoryHelp", "Help"},

                {"DialogQuitTitle", "Quit"},
                {"DialogQuitDescription", "Are you sure want to quit the game?"},
                {"DialogQuitYes", "Yes"},
                {"DialogQuitNo", "No"},

                {"DialogLanguageTitle", "Language"},
                {"DialogLevelsTitle", "Levels"},
                {"DialogPauseTitle", "Paused"},

                {"DialogContinue", "Continue"},
                {"DialogMenu", "Menu"},
                {"DialogSkip", "Skip level"},
                {"DialogSounds", "Sounds"},
                {"DialogRestart", "Restart level"},

                {"DialogHelpTitle", "Help"},
                {"DialogHelpDescription", "Problems with the game? Can't complete the level? Please contact as and we will help you:"},
                {"DialogMoreGames", "More interesting games:"},
                {"DialogMoreGamesChallenge", "100 Doors Challenge\nOver 4,000,000 downloads!"},
                {"DialogMoreGamesPuzzles", "100 Doors Puzzle box\nOver 2,000,000 downloads!"},

                {"DialogRateDescription", "Do you like the game? We are really need to know your opinion about the game. Please rate it on the Play Market. It will not take a lots of time. Thank you!"},
                {"DialogRateRate", "Rate!"},
                {"DialogRateLater", "Later"},

                {"DialogLastLevelTitle", "Warning"},
                {"DialogLastLevelDescription", "Unfortunately this is the last level. Update with a new levels will be available very soon!"},

                {"Hint", "Hint"},
                {"Hint00", "In the game there are objects that need to be moved to pass the level. To do this tap on the object and drag it around the screen."},
                {"Hint01", "Some items in the inventory need to be combined. To do this select one of them in the inventory, and then select the second one."},
                {"Hint02", "If you needed a help with the game, you can contact us through social networks and we will certainly help! You can find links to social networks in the \"Help \" menu."},
                {"Hint03", "Sounds disturbing? You can always turn them off/on in the \"Pause\" menu."},
                {"Hint04", "Can't pass the level? You can skip a difficult level and return to its passage later. The \"Skip level\" button in can be found in the \"Pause\" menu."},
                {"Hint05", "Did you like the game? Try other our games from the series \"100 Doors\". Links to the games you can find in the \"Help\" menu."},

                {"Loading", "Loading"},
                {"TapToContinue", "Tap anywhere to continue..."},

                {"TutorialContinue", "Continue"},
                {"TutorialShowSwitcher", "Show tutorial"},
                {"TutorialLevel001Message01", "Welcome to 100 Doors Challenge 2! The goal is to escape from the room. Find a way to open the door on each level to escape.\nTap on the button at the right of the door."},
                {"TutorialLevel001Message02", "Great, the way is free! Now tap on the elevator to go to the next room."},
                {"TutorialLevel002Message01", "Great! There are often different levers and moving objects in the game. Try pulling the chain down to open the door."},
                {"TutorialLevel003Message01", "Good! It's time to get acquainted with the objects of the inventory. First, pickup the lever from the floor (just tap on it)."},
                {"TutorialLevel003Message02", "Now select the lever in the inventory by tapping on it once (note that a circle will appear around the selected item)."},
                {"TutorialLevel003Message03", "Tap on the mechanism to place the lever."},
                {"TutorialLevel003Message04", "Great, now pull the lever to open the door!"},
                {"TutorialLevel004Message01", "You are doing great! Try to pass the next two levels without any help."},
                {"TutorialLevel006Message01", "Incredible! Just a little clue: not all items moving in a straight line, try to roll the ball into the center of the mechanism by moving the finger counterclockwise."},
                {"TutorialLevel009Message01", "In the game there are objects that need to be combined. Try to choose one of the items in the inventory, and after another, to combine them."},
                {"TutorialLevel009Message02", "Our congratulations! You have been successfully trained! Ahead you have to solve the riddles of many rooms, good luck!"},

                {"KeyboardError", "ERROR"},
            };
        }

        /// <summary>
        /// Resolves a key in three steps: the language's table, then English, then the literal "-".
        /// For example, Russian with "Hint03" returns the Russian entry, German picks the English
        /// table, and an unknown key returns "-".
        /// </summary>
        public static string GetValue(SystemLanguage language, int lang, string key) {
            Dictionary<string, string> dict = null;
            // Uses the same grouping as LanguageManager.NormalizeLanguage, so a normalized
            // language and the raw one pick the same table.
            switch (language) {
                case SystemLanguage.Russian:
                case SystemLanguage.Belarusian:
                case SystemLanguage.Ukrainian:
                    dict = translationsRU;
                    break;
                default:
                    dict = translationsEN;
                    break;
            }
            // A null key makes ContainsKey throw ArgumentNullException instead of taking the
            // fallback path.
            if (!dict.ContainsKey(key)) {
                if (translationsEN.ContainsKey(key)) {
                    return translationsEN[key];
                } else {
                    // The "-" result marks a key that neither table has, and it shows in the UI in
                    // place of an exception.
                    return "-";
                }
            }
            return dict[key];
        }

    }
}
