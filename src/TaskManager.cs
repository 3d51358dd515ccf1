/*
 * Runs plain IEnumerator routines as coroutines. Each Task hands its Run wrapper to one shared
 * TaskManager component, which is created on a new GameObject the first time Runner is read. Start
 * and Stop set m_running, and Run clears it when the routine ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the tasks' coroutines.
/// </summary>
public class TaskManager : MonoBehaviour
{
    private static TaskManager s_runner;

    internal static TaskManager Runner
    {
        get
        {
            // Also true once the runner's GameObject has been destroyed, because Unity's == treats
            // destroyed objects as null, so a new runner is made.
            if (s_runner == null)
            {
                s_runner = new GameObject("TaskManager").AddComponent<TaskManager>();
            }
            return s_runner;
        }
    }
}

/// <summary>
/// A routine run as a coroutine that can be started and stopped.
/// </summary>
public class Task
{
    private IEnumerator m_routine;
    private Coroutine m_coroutine;
    private bool m_running;

    public Task(IEnumerator routine, bool autoStart)
    {
        m_routine = routine;
        if (autoStart)
        {
            Start();
        }
    }

    public void Start()
    {
        // Stops a second Start from running the same enumerator in two coroutines at once.
        if (!m_running)
        {
            m_running = true;
            m_coroutine = TaskManager.Runner.StartCoroutine(Run());
        }
    }

    public void Stop()
    {
        // m_routine stays where it paused, so a later Start resumes it from there instead of from
        // the beginning.
        m_running = false;
        TaskManager.Runner.StopCoroutine(m_coroutine);
    }

    private IEnumerator Run()
    {
        while (m_routine.MoveNext())
        {
            // Each yielded value, such as a WaitForSeconds, is passed on so that the runner
            // honours it.
            yield return m_routine.Current;
        }
        m_running = false;
    }
}
