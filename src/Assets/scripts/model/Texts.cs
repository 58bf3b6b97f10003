/*
 * Content for a text block: title and description lines tagged by a one-letter prefix, step
 * counters, and display settings parsed from a comma-separated config string.
 */
using System;
using System.Collections.Generic;
namespace model
{
	public sealed class Texts
	{
		private List<string> lines;
		private bool showPressToContinue;
		private string group;
		private int currentStep;
		private int maxStep;
		public Texts()
		{
			this.lines = new List<string>();
		}
		public List<string> getLines()
		{
			return this.lines;
		}
		public void addTitle(string title)
		{
			// Title lines get the prefix T and descriptions get D, so addTitle(Hello) stores
			// THello and the first character tells the kind of line.
			this.lines.Add("T" + title);
		}
		public void addDescription(string description)
		{
			this.lines.Add("D" + description);
		}
		public bool isShowPressToContinue()
		{
			return this.showPressToContinue;
		}
		public void setShowPressToContinue(bool showPressToContinue)
		{
			this.showPressToContinue = showPressToContinue;
		}
		public int getCurrentStep()
		{
			return this.currentStep;
		}
		public void setCurrentStep(int currentStep)
		{
			this.currentStep = currentStep;
		}
		public int getMaxStep()
		{
			return this.maxStep;
		}
		public void setMaxStep(int maxStep)
		{
			this.maxStep = maxStep;
		}
		public string getGroup()
		{
			return this.group;
		}
		/// <summary>
		/// Needs at least two comma-separated fields, or configs[1] throws. For example, S,intro
		/// gives press-to-continue true and group intro; any other first field gives false.
		/// </summary>
		public void setConfig(string config)
		{
			string[] configs = config.Split(new char[]
			{
				','
			});
			this.showPressToContinue = "S".Equals(configs[0]);
			this.group = configs[1];
		}
	}
}
