/*
 * Writes the task text for the selected TaskList entry, with the remaining count, into the UILabel
 * on this object, and hides the object once the count runs out. Start caches the label, so it must
 * run before DisplayTask.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class TaskDisplayer : MonoBehaviour
{
    public TaskList taskList;
    public int count;
    public int taskNum = 0;

    UILabel taskText;

    // Use this for initialization
    void Start()
    {
        taskText = this.gameObject.GetComponent<UILabel>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DisplayTask()
    {
        // A negative count hides the object before any text is written.
        if (count < 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        switch (taskList)
        {
            case TaskList.Stunt1: taskText.text = string.Format("旋转 {0} 次", count); break;
            case TaskList.Stunt2: taskText.text = string.Format("翻滚360° {0} 次", count); break;
            case TaskList.Stunt3: taskText.text = string.Format("侧滚翻 {0} 次", count); break;
            case TaskList.BreakObjects: taskText.text = string.Format("破坏 {0} 个障碍物", count); break;
            case TaskList.CrushCars: taskText.text = string.Format("撞毁 {0} 辆汽车", count); break;
            case TaskList.Distance: taskText.text = string.Format("跳跃 {0} 米", count); break;
        }

        // At zero the text is still written first, then the object is deactivated, so a later
        // DisplayTask call only runs if something reactivates it.
        if (count <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
