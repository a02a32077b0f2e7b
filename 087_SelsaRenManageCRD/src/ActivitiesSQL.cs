using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SelsaRen.Manage.CRD
{
    // This is a class that holds all elements in a row from the ActivitiesSQL table of the CRD database
    public class activitiesSQL
    {
        // This is an unique activity Id
        public int id { get; set; }

        // This is value that determines the action that should be performed (Backup, Restore…)
        public Int16 action { get; set; }

        // This is a value that determines the level of activity the action is run from (server,
        // instance, database…)
        public Int16 initialization { get; set; }

        // This is the instance of the database server the activity is running on
        public string instance { get; set; }

        // This value passes any additional arguments, script, file or any other information that
        // needs to be passed to the activity
        public string arguments { get; set; }

        // This is a time when the activity started running
        public DateTime? date_started { get; set; }

        // This is a time when the activity finished running
        public DateTime? date_finished { get; set; }

        // This value is a current status of an activity, whether it is running or not, whether it
        // has stopped, timed out or similar
        public Int16 status { get; set; }

        // This value holds any additional message that should be passed with the activity
        public string message { get; set; }
    }
}
