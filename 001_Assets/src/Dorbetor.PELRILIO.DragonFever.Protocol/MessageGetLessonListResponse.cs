/*
 * Converts the lesson list reply between a Hashtable and properties: a result code, the cleared
 * lesson ids, lesson entries and two counters. FromObject begins from zeroed counters and empty
 * lists, then fills each field only when its key holds the expected type. Cleared ids come as bare
 * numbers, and lessons come as nested tables handed to MessageLessonInfo.FromObject. ToObject
 * writes the same five keys, copying ClearLessons into an ArrayList and serialising each lesson in
 * order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：実験室：レクチャー一覧の取得
  /// </summary>
  public class MessageGetLessonListResponse : BaseMessage
  {
    public MessageGetLessonListResponse() : base()
    {
      Result = (int)0;
      ClearLessons = new List<int>();
      Lessons = new List<MessageLessonInfo>();
      Total = (int)0;
      Completed = (int)0;
    }

    /// <summary>
    /// Both lists are stored by reference, and neither may be null when ToObject runs, because one
    /// is copied and the other enumerated.
    /// </summary>
    public MessageGetLessonListResponse(
      int result,
      List<int> clearLessons,
      List<MessageLessonInfo> lessons,
      int total,
      int completed
    ) : base()
    {
      Result = result;
      ClearLessons = clearLessons;
      Lessons = lessons;
      Total = total;
      Completed = completed;
    }

    public override string MessageName
    {
      get { return "get_lesson_list"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public List<int> ClearLessons
    {
      get;
      set;
    }

    public List<MessageLessonInfo> Lessons
    {
      get;
      set;
    }

    public int Total
    {
      get;
      set;
    }

    public int Completed
    {
      get;
      set;
    }

    public static MessageGetLessonListResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetLessonListResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        message.Result = (int)((double)rootObject["result"]);
      }

      if (rootObject.ContainsKey("clear_lessons"))
      {
        var source_clearLessons = rootObject["clear_lessons"] as ArrayList;
        if (source_clearLessons != null)
        {
          foreach (var arrayItem in source_clearLessons)
          {
            // Non-numeric elements are skipped rather than failing the parse, so [3, "x", 5.0]
            // becomes ClearLessons {3, 5}.
            if (arrayItem is double)
            {
              message.ClearLessons.Add((int)((double)arrayItem));
            }
          }
        }
      }

      if (rootObject.ContainsKey("lessons"))
      {
        var source_lessons = rootObject["lessons"] as ArrayList;
        if (source_lessons != null)
        {
          foreach (var arrayItem in source_lessons)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.Lessons.Add(MessageLessonInfo.FromObject(item));
            }
          }
        }
      }

      // Total and Completed are read independently of each other and of the list lengths, so total
      // 10 and completed 4 arrive as exactly those values whatever Lessons holds.
      if (rootObject.ContainsKey("total") && rootObject["total"] is double)
      {
        message.Total = (int)((double)rootObject["total"]);
      }

      if (rootObject.ContainsKey("completed") && rootObject["completed"] is double)
      {
        message.Completed = (int)((double)rootObject["completed"]);
      }

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      rootObject.Add("result", Result);
      // new ArrayList copies the ints as boxed values, so later changes to ClearLessons do not
      // alter the returned table.
      rootObject.Add("clear_lessons", new ArrayList(ClearLessons));

      var target_lessons = new ArrayList();
      foreach (var item in Lessons)
      {
        target_lessons.Add(item.ToObject());
      }
      rootObject.Add("lessons", target_lessons);

      rootObject.Add("total", Total);
      rootObject.Add("completed", Completed);

      return rootObject;
    }
  }
}
