/*
 * Holds the system update schedule in two forms, key strings as read or written and parsed integer
 * values, and converts between them. The key properties coerce on each get or set, falling back to
 * WEEKLY, MONDAY or similar defaults, while the plain int and string properties store values
 * untouched. Validate turns the stored key strings into values in one pass, logging and defaulting
 * bad input. Frequency is parsed before the run day because WEEKLY wants a day name and MONTHLY a
 * day number, so the frequency key has to be set before the run-on key.
 */
using System;
using Rendavan.Util.Log;

namespace Rendavan.Util
{
	/// <summary>
	/// This class represents the user preferences toward scheduling for system update.
	/// </summary>
	public class SchedulerInfo
	{

		/// <summary>
		/// Key strings in textual form; the getters of EnabledKey, FrequencyKey, RunOnKey, RunAtKey
		/// and NotifyOptionsKey rebuild them from the typed fields below, overwriting whatever a
		/// setter stored.
		/// </summary>
		private string enabledkey;
		private string typeofupdateskey;
		private string frequencykey;
		private string runonkey;
		private string runatkey;
		private string notificationkey;

		/// <summary>
		/// Typed values; enum-backed ones hold the integer of the matching private enum, e.g.
		/// frequency 0 for WEEKLY and 1 for MONTHLY.
		/// </summary>
		private bool enabled;
		private int typeofupdates;
		private int frequency;
		private int runon;
		private string runat;
		private int notification;

        private bool includeRebootPack;
		private RendavanLogger logger = RendavanLogger.Instance;

		/// <summary>
		/// Constructor for SchedulerInfo.
		/// </summary>
        public SchedulerInfo()
        {
        }

        /// <summary>
        /// The getter rewrites enabledkey from enabled, so reading this before Validate replaces
        /// any string a setter stored, and Validate then parses the rewritten "YES" or "NO".
        /// </summary>
        public string EnabledKey
        {
            get
            {
                if (enabled)
                {
                    enabledkey = "YES";
                }
                else
                {
                    enabledkey = "NO";
                }
                return enabledkey;
            }
            set
            {
                enabledkey = value;
            }
        }

        public string TypeOfUpdatesKey
        {
            get
            {
                return typeofupdateskey;
            }
            set
            {
                typeofupdateskey = value;
            }
        }

        public string FrequencyKey
        {
            get
            {
                try
                {
                    // IsDefined rejects numbers outside the enum, e.g. frequency 5, which then
                    // takes the WEEKLY default and also resets frequency to 0.
                    if (!Enum.IsDefined(typeof(FrequencyEnum), frequency))
                    {
                        throw new ArgumentOutOfRangeException("frequency");
                    }
                    frequencykey = (
                        Enum.Parse(typeof(FrequencyEnum), frequency.ToString(), true)
                    ).ToString();
                }
                catch (Exception)
                {
                    frequencykey = "WEEKLY";
                    frequency = (int)FrequencyEnum.WEEKLY;
                }
                return frequencykey;
            }
            set
            {
                // Null, and any name that does not parse case-insensitively, leave frequency at
                // WEEKLY; "monthly" sets it to 1 with frequencykey kept as given.
                if (value != null)
                {
                    try
                    {
                        frequencykey = value;
                        frequency = (int)Enum.Parse(typeof(FrequencyEnum), frequencykey, true);
                    }
                    catch (Exception)
                    {
                        frequencykey = "WEEKLY";
                        frequency = (int)FrequencyEnum.WEEKLY;
                    }
                }
                else
                {
                    frequencykey = "WEEKLY";
                    frequency = (int)FrequencyEnum.WEEKLY;
                }
            }
        }

        /// <summary>
        /// The meaning of runon depends on frequency, a weekday index under WEEKLY and a day of the
        /// month otherwise, so FrequencyKey must be set first.
        /// </summary>
        public string RunOnKey
        {
            get
            {
                // E.g. runon 1 reads as "MONDAY" under WEEKLY and as "1" under MONTHLY.
                if (frequency == (int)FrequencyEnum.WEEKLY)
                {
                    try
                    {
                        runonkey = (Enum.Parse(typeof(DaysOfWeek), runon.ToString(), true)).ToString();
                    }
                    catch (Exception)
                    {
                        runonkey = "MONDAY";
                        runon = (int)DaysOfWeek.MONDAY;
                    }
                }
                else { runonkey = runon.ToString(); }
                return runonkey;
            }
            set
            {
                if (value != null)
                {
                    if (frequency == (int)FrequencyEnum.WEEKLY)
                    {
                        try
                        {
                            runonkey = value;
                            runon = (int)Enum.Parse(typeof(DayOfWeek), runonkey, true);
                        }
                        catch (Exception)
                        {
                            runon = (int)DaysOfWeek.MONDAY;
                            runonkey = "MONDAY";
                        }
                    }
                    else
                    {
                        runonkey = value;
                        // Convert.ToInt16 throws on non-numeric text, and this branch has no
                        // catch, so the exception reaches the caller.
                        runon = Convert.ToInt16(value);
                    }
                }
                else
                {
                    // Null falls to 1, which is MONDAY as a weekday index and the first of the
                    // month otherwise, so both branches agree.
                    runon = 1;
                    if (frequency == (int)FrequencyEnum.WEEKLY) { runonkey = "MONDAY"; }
                    else { runonkey = runon.ToString(); }
                }
            }
        }

        public string RunAtKey
        {
            get
            {
                // A null runat reads back as an empty string rather than null.
                runatkey = "";
                if (runat != null)
                {
                    runatkey = runat;
                }
                return runatkey;
            }
            set
            {
                // Stores the text as given in both fields; checking and padding to "H:00" happen
                // only in Validate.
                runatkey = value;
                runat = runatkey;
            }
        }

        public string NotifyOptionsKey
        {
            get
            {
                // The number becomes its name, e.g. 1 gives "NOTIFY", and the reboot flag appends
                // " -INCLUDEREBOOT", the same marker Validate strips off.
                notificationkey = Enum.Parse(typeof(NotifyOptionsEnum), notification.ToString(), true).ToString();
                if (IncludReboot)
                {
                    notificationkey += " -INCLUDEREBOOT";
                }
                return notificationkey;
            }
            set
            {
                notificationkey = value;
            }
        }

        public bool IncludReboot
        {
            get
            {
                return includeRebootPack;
            }

            set
            {
                includeRebootPack = value;
            }
        }

		/// <summary>
		/// These accessors set typed values directly, with no range check and no update of the key
		/// strings.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		public int TypeOfUpdates
		{
			get
			{
				return typeofupdates;
			}
			set
			{
				typeofupdates = value;
			}
		}

		public int Frequency
		{
			get
			{
				return frequency;
			}
			set
			{
				frequency = value;
			}
		}

		public int RunOn
		{
			get
			{
				return runon;
			}
			set
			{
				runon = value;
			}
		}

		public string RunAt
		{
			get
			{
				return runat;
			}
			set
			{
				runat = value;
			}
		}

		public int NotifyOptions
		{
			get
			{
				return notification;
			}
			set
			{
				notification = value;
			}
		}

		/// <summary>
		/// "Validate" the input strings and coerce them to valid values where needed.
		/// </summary>
		public void Validate()
		{
			EnabledEnum e;
			try
			{
				// Parsing ignores case; a null or unknown enabledkey throws and is caught, leaving
				// enabled false.
				e = (EnabledEnum)Enum.Parse(typeof(EnabledEnum), enabledkey, true);
				switch (e)
				{
					case EnabledEnum.YES:
						enabled = true;
						break;
					case EnabledEnum.NO:
						enabled = false;
						break;
					default:
						break;
				}
			}
			catch (Exception)
			{
				logger.Fine("Error parsing " + enabledkey + " as <EnabledEnum>, will use default (false).");
				enabled = false;
			}

			try
			{
				// On failure typeofupdates keeps its current value.
				typeofupdates = (int)Enum.Parse(typeof(UpdateTypeEnum), typeofupdateskey, true);
			}
			catch (Exception)
			{
				logger.Fine("Error parsing " + typeofupdateskey + " as <UpdateTypeEnum>, will use default (Critical).");
			}

			try
			{
				// On failure frequency keeps its current value, which then picks the branch for
				// the run day below.
				frequency = (int)Enum.Parse(typeof(FrequencyEnum), frequencykey, true);
			}
			catch (Exception)
			{
				logger.Fine("Error parsing " + frequencykey + " as <FrequencyEnum>, will use default (Weekly).");
			}

			// Frequency 0 is weekly, so the day must be a name.
			if (frequency == (int)FrequencyEnum.WEEKLY)
			{
				try
				{
					// E.g. "friday" gives 5; anything that fails to parse becomes MONDAY, 1.
					runon = (int)Enum.Parse(typeof(DaysOfWeek), runonkey, true);
				}
				catch (Exception)
				{
					logger.Fine("Error parsing " + runonkey + " as <DaysOfWeek>, will use default (Monday).");
					runon = (int)DaysOfWeek.MONDAY;
				}
			}
			else
			{
				try
				{
					// E.g. "15" stays 15, "30" becomes 1 through the range check, and "abc"
					// becomes 1 through the catch.
					runon = Int32.Parse(runonkey);
					// Monthly days are accepted from 1 to 28.
					if ((runon < 1) || (runon > 28))
					{
						logger.Fine("Error in range of <RunOn>, will use default (1).");
						runon = 1;
					}
				}
				catch (Exception)
				{
					logger.Fine("Error parsing " + runonkey + " as <int>, will use default (1).");
					runon = 1;
				}
			}
			try
			{
				Int32 hr = 0;
				Int32 min = 0;

				// The hour is the text before the first colon; minutes are the text between the
				// first and second colon if there is a second, else the rest. E.g. "7:30" gives 7
				// and 30, "11:01:59 PM" gives 11 and 1, "7" gives 7 and 0, and a null runatkey
				// throws and ends at "0:00".
				if (runatkey.IndexOf(":") != -1)
				{
					hr = Int32.Parse(runatkey.Substring(0, runatkey.IndexOf(":")));
					string runatStr = runatkey.Substring(runatkey.IndexOf(":") + 1);
					if (runatStr.IndexOf(":") != -1) // Check for more control like "11:01:59 PM"
					{
						min = Int32.Parse(runatStr.Substring(0, runatStr.IndexOf(":")));
					}
					else
					{
						min = Int32.Parse(runatkey.Substring(runatkey.IndexOf(":") + 1));
					}
				}
				else
				{
					hr = Int32.Parse(runatkey);
				}
				if ((hr < 0) || (hr > 23) || (min < 0) || (min > 59))
				{
					logger.Fine("Error in range of <RunAt>, will use default (0:00).");
					runat = "0:00";
				}
				else
				{
					// Valid input is kept as typed and only a bare hour is padded, so "7" becomes
					// "7:00" and "11:01:59 PM" stays whole; "24:00" fails the range check and
					// becomes "0:00".
					runat = (runatkey.IndexOf(":") == -1) ? runatkey + ":00" : runatkey;
				}
			}
			catch (Exception)
			{
				logger.Fine("Error parsing " + runatkey + " as <int>, will use default (0:00).");
				runat = "0:00";
			}

            try
            {
                string modifiedNotification = null;
                // E.g. "NOTIFY -INCLUDEREBOOT" sets includeRebootPack and keeps the text before
                // the first space, "NOTIFY", which parses to 1; without the marker
                // includeRebootPack keeps its earlier value, and a null key throws and ends at
                // NOTIFY.
                if (notificationkey.Contains("-INCLUDEREBOOT"))
                {
                   includeRebootPack = true;
                   modifiedNotification = notificationkey.Substring(0, notificationkey.IndexOf(" "));
                }
                else
                {
                    modifiedNotification = notificationkey;
                }
                notification = (int)Enum.Parse(typeof(NotifyOptionsEnum), modifiedNotification, true);
            }
            catch (Exception)
            {
                logger.Fine("Error parsing " + notificationkey + " as <int>, will use default (Notify).");
                notification = (int)NotifyOptionsEnum.NOTIFY;
            }
		}

		public override string ToString()
		{
			// Pairs each typed value with its key string for logging; after Validate runat and
			// runatkey can differ, e.g. "7:00" against "7".
			return ("SchedulerInfo contents: \n" + enabled + " = " + enabledkey + "\n" +
							typeofupdates + " = " + typeofupdateskey + "\n" +
							frequency + " = " + frequencykey + "\n" +
							runon + " = " + runonkey + "\n" +
							runat + " = " + runatkey + "\n" +
							notification + " = " + notificationkey);
		}

        /// <summary>
        /// Declaration order gives the stored integers, CRITICAL 0, RECOMMENDED 1 and ALL 2; only
        /// this enum is public.
        /// </summary>
        public enum UpdateTypeEnum { CRITICAL, RECOMMENDED, ALL };
        private enum EnabledEnum { YES, NO };
        private enum FrequencyEnum { WEEKLY, MONTHLY };
        /// <summary>
        /// SUNDAY is 0, so MONDAY, the default day, is 1.
        /// </summary>
        private enum DaysOfWeek { SUNDAY, MONDAY, TUESDAY, WEDNESDAY, THURSDAY, FRIDAY, SATURDAY };
        /// <summary>
        /// DOWNLOADANDINSTALL is 0, NOTIFY 1 and DOWNLOAD 2.
        /// </summary>
        private enum NotifyOptionsEnum { DOWNLOADANDINSTALL, NOTIFY, DOWNLOAD };
		 
	}
}
