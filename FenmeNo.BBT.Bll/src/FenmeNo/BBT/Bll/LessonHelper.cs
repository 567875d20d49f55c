/*
 * Thin lookups of lessons through the service.
 */
using System.Collections.Generic;
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Bll
{
    public static class LessonHelper
    {
        public static Lesson Single(int lessonID)
        {
            return WCFHelper.Instance.APIService.LessonSingle(lessonID);
        }

        /// <summary>某学科、年级、版本的全部课程</summary>
        public static IEnumerable<Lesson> Load(int subject, int grade, int edition)
        {
            // A null reply from the service becomes an empty array, so callers can always
            // enumerate the result.
            return WCFHelper.Instance.APIService.LoadLesson(subject, grade, edition) ?? new Lesson[0];
        }
    }
}
