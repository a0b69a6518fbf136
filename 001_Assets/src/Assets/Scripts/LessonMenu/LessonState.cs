/// <summary>レッスンの状態(MessageLessonInfo.LessonState). 1,3 は LessonItem が NEW を出す.</summary>
public enum LessonState
{
	Unlocked = 1,	// 受取可能
	Cleared = 3,	// クリア(報酬未受取)
	Received = 4,	// 報酬受取済み
}

/// <summary>レッスンID(MessageLessonInfo.LessonId).</summary>
public enum LessonType
{
	Lesson_1 = 1,
	Lesson_2 = 2,
}
