/*
 * Turns command-line arguments into startup settings. Parse accepts only arrays whose first item
 * is "bbt" in any letter case and that have six or seven items. Anything else, including null or
 * an empty array, gives null.
 */
namespace FenmeNo.BBT.Client.Application
{
    public class ApplicationStartupParameter
    {
        public ApplicationStartupMode Mode { get; set; }

        public long targetCoursewareID { get; set; }

        public long CurrentLessonID { get; set; }

        public string CurrentLessonName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public static ApplicationStartupParameter Parse(string[] input)
        {
            if (input == null || input.Length == 0) return null;
            ApplicationStartupParameter param = new ApplicationStartupParameter();

            // With seven items, only PrepareExist and Teach read the seventh item as the target
            // courseware ID; other modes ignore it, and their targetCoursewareID stays 0.
            if (input[0].ToLower() == "bbt" && input.Length == 7)
            {
                // int.Parse and long.Parse throw on non-numeric text rather than returning null.
                // The enum cast accepts any integer, even one with no named mode.
                param.Mode = (ApplicationStartupMode)int.Parse(input[1]);
                if (param.Mode == ApplicationStartupMode.PrepareExist || param.Mode == ApplicationStartupMode.Teach)
                {
                    param.UserName = input[2];
                    param.Password = input[3];
                    param.CurrentLessonID = long.Parse(input[4]);
                    param.CurrentLessonName = input[5];
                    param.targetCoursewareID = long.Parse(input[6]);
                    return param;
                }
                else
                {
                    param.UserName = input[2];
                    param.Password = input[3];
                    param.CurrentLessonID = long.Parse(input[4]);
                    param.CurrentLessonName = input[5];
                    return param;
                }
            }
            // With six items, every mode is accepted and targetCoursewareID keeps its default of
            // 0.
            if (input[0].ToLower() == "bbt" && input.Length == 6)
            {
                param.Mode = (ApplicationStartupMode)int.Parse(input[1]);
                param.UserName = input[2];
                param.Password = input[3];
                param.CurrentLessonID = long.Parse(input[4]);
                param.CurrentLessonName = input[5];
                return param;
            }

            return null;
        }
    }
}
