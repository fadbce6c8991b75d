using Rendavan.Beans;

namespace Rendavan.Util
{
	/// <summary>
	/// This class holds the results of user's System Updates session.  This includes a list of all the failed update.
	/// A failed update could either be a failure in installation, or failure in download (e.g. network error).
	/// </summary>
	public class ResultsInfo
	{
		private Update[] failedUpdates;
        private Update[] ignoredUpdatesDueToACNotPlugged;
		private bool reboot;
        private bool forceReboot;
		private int installed;
		private int deferred;
		private int hidden;
		private int downloadFailed;

		/// <summary>
		/// The ignored list is left null, so check it before use.
		/// </summary>
		public ResultsInfo()
		{
			installed = 0;
            failedUpdates = null;
            deferred = 0;
            downloadFailed = 0;
            hidden = 0;
			reboot = false;
            forceReboot = false;
		}

        /// <summary>
        /// Parameters in order: installed, failed updates, deferred, download failed, hidden,
        /// reboot, force reboot.
        /// </summary>
        public ResultsInfo(int i, Update[] fus, int d, int df, int h, bool r, bool fr = false)
        {
			installed = i;
			failedUpdates = fus;
            deferred = d;
            downloadFailed = df;
            hidden = h;
			reboot = r;
            forceReboot = fr;
        }

		public int InstalledUpdates
		{
			get { return installed; }
			set { installed = value; }
		}

		public Update[] FailedUpdates
		{
			get { return failedUpdates; }
			set { failedUpdates = value; }
		}

        public Update[] IgnoredUpdatesDueToACNotPlugged
        {
            get { return ignoredUpdatesDueToACNotPlugged; }
            set { ignoredUpdatesDueToACNotPlugged = value; }
        }

        public int DeferredUpdates
        {
            get { return deferred; }
            set { deferred = value; }
        }
        public int DownloadFailedUpdates
        {
            get { return downloadFailed; }
            set { downloadFailed = value;  }
        }
		public int HiddenUpdates
		{
			get { return hidden; }
			set { hidden = value; }
		}
		public bool RebootNeeded
		{
			get { return reboot; }
			set { reboot = value; }
		}
        public bool ForceRebootNeeded
        {
            get { return forceReboot; }
            set { forceReboot = value; }
        }
	}
}
