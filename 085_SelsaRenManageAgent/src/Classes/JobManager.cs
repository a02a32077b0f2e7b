/*
 * Keeps the agent's list of scheduled Job objects, rebuilt from the central repository by Sync.
 * Sync first calls Stop, which cancels each job's timer, waits for runs in progress and empties
 * the list. It then creates new Jobs, whose constructors arm their own timers.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.Agent.Classes
{
    public class JobManager
    {
        //singleton thread safe initialization
        private static readonly Lazy<JobManager> m_instance = new Lazy<JobManager>(() => new JobManager());

        /// <summary>
        /// Filled only by Sync and emptied by Stop.
        /// </summary>
        private List<Job> m_jobs = new List<Job>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public JobManager()
        {
        }

        //singleton backing
        /// <summary>
        /// Instance for JobManager
        /// </summary>
        public static JobManager Instance => m_instance.Value;

        /// <summary>
        /// Gets all the job id with status running
        /// </summary>
        /// <returns></returns>
        public List<int> GetRunningJobs()
        {
            var jobIds = new List<int>();
            try
            {
                foreach (Job job in m_jobs)
                {
                    if (job.InProgress)
                    {
                        jobIds.Add(job.JobInfo.Id);
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Exception(x);
            }
            // Empty when no job is running, or when iterating the list fails.
            return jobIds;
        }

        public void RunJobNow(int jobId)
        {
            try
            {
                // An unknown id yields null, and nothing runs. Otherwise Execute blocks this
                // caller until the job completes, or returns at once if the job is already
                // running.
                Job job = m_jobs.Find(c => c.JobInfo.Id == jobId);
                job?.Execute();
            }
            catch (Exception x)
            {
                Logger.Exception(x);
            }
        }

        public void Stop()
        {
            foreach (Job job in m_jobs)
            {
                job.CancelSchedule();
            }
            // Cleared only after cancelling, so no dropped job's timer keeps firing.
            m_jobs.Clear();
        }

        public void Sync()
        {
            Stop();
            try
            {
                var jobs = new List<JobInfo>();
                jobs.AddRange(MainManager.Instance.CentralRepository.GetJobsByFromSingleCrd());

                foreach (JobInfo jobInfo in jobs)
                {
                    m_jobs.Add(new Job(jobInfo));
                }
            }
            catch (Exception x)
            {
                // If the repository call fails, the list stays empty until the next Sync, since
                // Stop has already cleared it.
                Logger.Exception(x);
            }
        }
    }
}
