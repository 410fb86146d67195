/*
 * Runs the three tasks of the current level. It picks each level's task kinds and targets, pushes
 * the remaining counts to three TaskDisplayer slots, and updates them as gameplay code reports
 * progress. SaveTasks then writes each reached target to PlayerPrefsData as a completed task.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class TaskManager : MonoBehaviour {

    /// <summary>
    /// Three display slots, matched by position to currentTasks and currentTasksTarget.
    /// </summary>
    public TaskDisplayer[] taskDisplayer = new TaskDisplayer[3];
    /// <summary>
    /// One progress counter per task kind, indexed by the TaskList value cast to int, so that value
    /// must be below 6.
    /// </summary>
    int[] iTaskCounter = new int [6];

    private TaskList[] currentTasks = new TaskList[3];
    private int[] currentTasksTarget = new int[3];

    void Start()
    {
        // Delays setup to the end of the first frame, after every Start in that frame has run.
        StartCoroutine(StartDelayed());
	}

    void Update()
    {
    }

    private IEnumerator StartDelayed()
    {
        yield return new WaitForEndOfFrame();
        TaskSetter();
    }

    private void TaskSetter()
    {
        // Levels 4, 10, 16, 22 and 28 use CrushCars in all three slots, and levels 5, 11, 17, 23
        // and 29 use Distance. In those levels one counter drives all three slots against rising
        // targets. Other level values match no case and set nothing.
        switch (GlobalVars.iCurrentLevel)
        {
            case 0 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {1, 1, 1}); break;
            case 1 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {5, 1, 5}); break;
            case 2 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {5, 2, 10}); break;
            case 3 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {10, 3, 3}); break;

            case 4 : SetTasks(new TaskList[3] {TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, new int[3] {50, 55, 60}); break;

            case 5 : SetTasks(new TaskList[3] {TaskList.Distance, TaskList.Distance, TaskList.Distance}, new int[3] {135, 150, 180}); break;

            case 6 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {5, 5, 5}); break;
            case 7 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {1, 1, 10}); break;
            case 8 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {1, 1, 20}); break;
            case 9 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.BreakObjects}, new int[3] {5, 5, 25}); break;

            case 10 : SetTasks(new TaskList[3] {TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, new int[3] {55, 60, 65}); break;

            case 11 : SetTasks(new TaskList[3] {TaskList.Distance, TaskList.Distance, TaskList.Distance}, new int[3] {200, 250, 300}); break;

            case 12 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {7, 6, 5}); break;
            case 13 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {9, 7, 6}); break;
            case 14 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {18, 7, 7}); break;
            case 15 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {9, 6, 25}); break;

            case 16 : SetTasks(new TaskList[3] {TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, new int[3] {65, 70, 75}); break;

            case 17 : SetTasks(new TaskList[3] {TaskList.Distance, TaskList.Distance, TaskList.Distance}, new int[3] {350, 425, 550}); break;

            case 18 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {12, 8, 30}); break;
            case 19 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {20, 18, 15}); break;
            case 20 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {14, 10, 25}); break;
            case 21 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {8, 10, 30}); break;

            case 22 : SetTasks(new TaskList[3] {TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, new int[3] {80, 85, 90}); break;

            case 23 : SetTasks(new TaskList[3] {TaskList.Distance, TaskList.Distance, TaskList.Distance}, new int[3] {550, 650, 800}); break;

            case 24 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {12, 15, 35}); break;
            case 25 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {18, 15, 20}); break;
            case 26 : SetTasks(new TaskList[3] {TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, new int[3] {25, 20, 15}); break;
            case 27 : SetTasks(new TaskList[3] {TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, new int[3] {25, 20, 30}); break;

            case 28 : SetTasks(new TaskList[3] {TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, new int[3] {100, 110, 125}); break;

            case 29 : SetTasks(new TaskList[3] {TaskList.Distance, TaskList.Distance, TaskList.Distance}, new int[3] {700, 850, 1000}); break;
        }
    }

    private void SetTasks(TaskList[] task, int[] taskTarget)
    {
        for (int i = 0; i < 3; i++)
        {
            currentTasks[i] = task[i];
            currentTasksTarget[i] = taskTarget[i];
        }

        for (int i = 0; i < 3; i++)
        {
            taskDisplayer[i].taskList = task[i];
            // A task already saved as done shows 0 remaining. Any later counter update overwrites
            // this with the target minus the counter.
            if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetTaskStatus(GlobalVars.iCurrentLevel, i) == 1)
            {
                taskDisplayer[i].count = 0;
            }
            else
                taskDisplayer[i].count = taskTarget[i];

            taskDisplayer[i].DisplayTask();
        }
    }


    public void IncrementTaskCounter(TaskList task)
    {
        // Every slot with this task kind shows its target minus the shared counter. For example,
        // with CrushCars on level 4 and a counter of 52, the slots show -2, 3 and 8.
        iTaskCounter[(int)task]++;

        for (int i = 0; i < 3; i++)
        {
            if (taskDisplayer[i].taskList == task)
            {
                taskDisplayer[i].count = currentTasksTarget[i] - iTaskCounter[(int)task];
                taskDisplayer[i].DisplayTask();
            }
        }
    }

    public void SetTaskCounter(TaskList task, int value)
    {
        // Overwrites the counter instead of adding to it, for progress such as distance that is
        // reported as a total.
        iTaskCounter[(int)task] = value;
        for (int i = 0; i < 3; i++)
        {
            if (taskDisplayer[i].taskList == task)
            {
                taskDisplayer[i].count = currentTasksTarget[i] - iTaskCounter[(int)task];
                taskDisplayer[i].DisplayTask();
            }
        }

    }

    public int GetTaskCount()
    {
        // Counts saved completions for the current level, not the counters from this run.
        int FinishedTasks = 0;
        for (int i = 0; i < 3; i++)
        {
            if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetTaskStatus(GlobalVars.iCurrentLevel, i) == 1)
                FinishedTasks++;
        }

        return FinishedTasks;
    }

    public void SaveTasks()
    {
        for (int i = 0; i < 3; i++)
        {
            // Only ever writes status 1, so a task saved as done stays done. For example, level 5
            // with a distance of 160 saves slots 0 and 1 but not slot 2, whose target is 180.
            if (iTaskCounter[(int)currentTasks[i]] >= currentTasksTarget[i])
            {
                GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().SetTaskStatus(GlobalVars.iCurrentLevel, i, 1);
            }
        }
    }

}
