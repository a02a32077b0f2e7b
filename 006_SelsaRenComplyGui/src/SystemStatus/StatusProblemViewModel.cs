using System;
using SelsaRen.Comply.Shared.SystemStatus;

namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// StatusProblemViewModel represents view model for the StatusProblem object that defines a status problem
    /// </summary>
    public class StatusProblemViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusProblemViewModel"/> class.
        /// </summary>
        /// <param name="statusProblem">The status problem.</param>
        public StatusProblemViewModel(StatusProblem statusProblem)
        {
            // Unlike the other status view models, no null check is made here; every property
            // dereferences StatusProblem and throws if it is null.
            StatusProblem = statusProblem;
        }

        /// <summary>
        /// Gets or sets the status problem.
        /// </summary>
        /// <value>
        /// The status problem.
        /// </value>
        public StatusProblem StatusProblem { get; set; }

        /// <summary>
        /// Gets the problem identifier string.
        /// </summary>
        /// <value>
        /// The problem identifier string.
        /// </value>
        public string ProblemIdString
        {
            // The problem id is shown through its enum description text, trimmed.
            get { return EnumHelper.GetDescriptionFromEnum(StatusProblem.ProblemId).Trim(); }
        }

        /// <summary>
        /// Gets the problem description.
        /// </summary>
        /// <value>
        /// The problem description.
        /// </value>
        public String ProblemDescription
        {
            get { return StatusProblem.ProblemDescription; }
        }

        /// <summary>
        /// Gets the problem cause.
        /// </summary>
        /// <value>
        /// The problem cause.
        /// </value>
        public string ProblemCause
        {
            get { return StatusProblem.ProblemCause; }
        }

        /// <summary>
        /// Gets the problem solution.
        /// </summary>
        /// <value>
        /// The problem solution.
        /// </value>
        public string ProblemSolution
        {
            get { return StatusProblem.ProblemSolution; }
        }

        /// <summary>
        /// Gets the solution link.
        /// </summary>
        /// <value>
        /// The solution link.
        /// </value>
        public string SolutionLink
        {
            get { return StatusProblem.SolutionLink; }
        }

        /// <summary>
        /// Gets the problem duration in minutes string.
        /// </summary>
        /// <value>
        /// The problem duration in minutes string.
        /// </value>
        public string ProblemDurationInMinutesString
        {
            // TotalMinutes is a double, so fractions appear, for example 90 seconds shows as 1.5;
            // formatting follows the current culture.
            get { return StatusProblem.ProblemDuration.TotalMinutes.ToString(); }
        }

        /// <summary>
        /// Gets the problem start date string.
        /// </summary>
        /// <value>
        /// The problem start date string.
        /// </value>
        public string ProblemStartDateString
        {
            // Uses the default DateTime format of the current culture, so the text differs between
            // machines.
            get { return StatusProblem.ProblemStartDate.ToString(); }
        }
    }
}
