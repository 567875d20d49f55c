/*
 * Builds the entries of a five-level browsing tree (subject, grade, edition, unit, lesson) and
 * tags each entry with Level 0 to 4. LoadResourceIndex chooses the level from the finest nonzero
 * field of the given lesson and calls one private loader, which returns the children of that node.
 * Subjects, grades and editions come from the teaching classes of the user in ApplicationCache,
 * with duplicates removed and names looked up in the matching dictionaries. Units and lessons come
 * from LessonHelper.Load for the chosen subject, grade and edition. A loader whose query matches
 * nothing returns an empty array.
 */
using System.Collections.Generic;
using System.Linq;
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.Bll;
using FenmeNo.BBT.Client.Application;
namespace FenmeNo.BBT.Client.Communication
{
    /// <summary>
    /// 资源索引辅助工具
    /// </summary>
    public static class ResourceIndexHelper
    {
        /// <summary>
        /// 加载资源索引
        /// </summary>
        /// <param name="lesson">课程</param>
        /// <returns></returns>
        public static ResourceIndex[] LoadResourceIndex(Lesson lesson)
        {
            // A null lesson stands for the root of the tree, so the subjects are returned.
            if (lesson == null)
            { 
                return loadSubject();
            }
            // Fields are tested from Unit back to Subject, so the finest nonzero field decides the
            // level. For example, Subject 3, Grade 2, Edition 0, Unit 0 fails the first two tests
            // and returns the editions for subject 3, grade 2. A nonzero Unit wins even when
            // coarser fields are zero, and those zeros are passed on unchanged.
            if (lesson.Unit != 0)
            { 
                return loadLesson(lesson.Subject,lesson.Grade,lesson.Edition,lesson.Unit);
            }
            else if (lesson.Edition != 0)
            { 
                return loadUnit(lesson.Subject,lesson.Grade,lesson.Edition);
            }
            else if (lesson.Grade != 0)
            {
                return loadEdition(lesson.Subject,lesson.Grade);
            }
            else if (lesson.Subject != 0)
            {
                return loadGrade(lesson.Subject);
            }
            // A lesson with all four fields zero is treated like null and falls back to the
            // subject list. The recursive call returns on its first test, so it cannot loop.
            return LoadResourceIndex(null);
        }

        /// <summary>
        /// 加载学科
        /// </summary>
        /// <returns></returns>
        private static ResourceIndex[] loadSubject()
        {
            List<ResourceIndex> indexes = new List<ResourceIndex>();
            // This reads the cached user's teaching classes, so a user must already be in
            // ApplicationCache. Distinct collapses a subject taught in several classes to one
            // entry; for example, classes with subjects 1, 1, 2 give two entries.
            var subjects = ApplicationCache.Instance.User.TeachClass.Select(teachClass => teachClass.Subject).Distinct().ToArray();
            foreach (var subject in subjects)
            {
                ResourceIndex index = new ResourceIndex();
                index.ID = subject;
                index.Name = SubjectDic.Instance.GetValue(subject);
                index.Level = 0;
                indexes.Add(index);
            }
            return indexes.ToArray();
        }

        /// <summary>
        /// 加载年级
        /// </summary>
        /// <param name="subjectID">学科ID</param>
        /// <returns></returns>
        private static ResourceIndex[] loadGrade(int subjectID)
        {
            List<ResourceIndex> indexes = new List<ResourceIndex>();
            // Only classes of the chosen subject count, so the grades listed are the ones the user
            // teaches in that subject, each listed once.
            var grades = ApplicationCache.Instance.User.TeachClass.Where(teachClass => teachClass.Subject == subjectID).Select(teachClass => teachClass.Grade).Distinct().ToArray();
            foreach (var item in grades)
            {
                ResourceIndex index = new ResourceIndex();
                index.ID = item;
                index.Name = GradeDic.Instance.GetValue(item);
                index.Level = 1;
                indexes.Add(index);
            }
            return indexes.ToArray();
        }

        /// <summary>
        /// 加载版本
        /// </summary>
        /// <param name="gradeID">年级ID</param>
        /// <returns></returns>
        private static ResourceIndex[] loadEdition(int subjectID, int gradeID)
        {
            List<ResourceIndex> indexes = new List<ResourceIndex>();
            // Both subject and grade must match, so the editions listed are limited to classes the
            // user teaches at that exact subject and grade.
            var editions = ApplicationCache.Instance.User.TeachClass.Where(teachClass => teachClass.Subject == subjectID && teachClass.Grade == gradeID).Select(teachClass=>teachClass.Edition).Distinct().ToArray();
            foreach (var item in editions)
            {
                ResourceIndex index = new ResourceIndex();
                index.ID = item;
                index.Name = EditionDic.Instance.GetValue(item);
                index.Level = 2;
                indexes.Add(index);
            }
            return indexes.ToArray();
        }

        /// <summary>
        /// 加载单元
        /// </summary>
        /// <param name="gradeID">年级ID</param>
        /// <param name="editionID">版本ID</param>
        /// <returns></returns>
        private static ResourceIndex[] loadUnit(int subjectID, int gradeID, int editionID)
        {
            List<ResourceIndex> indexes = new List<ResourceIndex>();

            // From this level down, entries come from LessonHelper.Load rather than from the
            // user's classes. Units are therefore narrowed only by subject, grade and edition, and
            // Distinct lists each unit shared by several lessons once.
            var lessons = LessonHelper.Load(subjectID,gradeID,editionID);
            var units = lessons.Select(lesson => lesson.Unit).Distinct().ToArray();
            foreach (var item in units)
            {
                ResourceIndex index = new ResourceIndex();
                index.ID = item;
                index.Name = UnitDic.Instance.GetValue(item);
                index.Level = 3;
                indexes.Add(index);
            }
            return indexes.ToArray();
        }

        /// <summary>
        /// 加载课程
        /// </summary>
        /// <param name="gradeID">年级ID</param>
        /// <param name="editionID">版本ID</param>
        /// <param name="unit">单元ID</param>
        /// <returns></returns>
        private static ResourceIndex[] loadLesson(int subjectID, int gradeID, int editionID, int unit)
        {
            List<ResourceIndex> indexes = new List<ResourceIndex>();
            // Lessons are filtered to the requested unit. Each entry uses the lesson's own ID and
            // Name without a dictionary lookup, and Level 4 marks the bottom of the tree.
            var lessons = LessonHelper.Load(subjectID, gradeID, editionID).Where(lesson => lesson.Unit == unit).ToArray();
            foreach (Lesson lesson in lessons)
            { 
                ResourceIndex index = new ResourceIndex();
                index.ID = lesson.ID;
                index.Name = lesson.Name;
                index.Level = 4;
                indexes.Add(index);
            }
            return indexes.ToArray();
        }
    }
}
