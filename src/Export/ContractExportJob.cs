/*
 * Background job that runs every saved contract export definition. A failing definition is logged
 * and does not stop the others; the failures are thrown together at the end.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using Jalbeno.Contract.Export;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.Jobs;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contract.Forms.Export
{
	[UsedImplicitly]
	public class ContractExportJob : IJob
	{
		private readonly IContractExportManager m_contractExportManager;
		private readonly ILog m_log;

		public ContractExportJob(IContractExportManager contractExportManager, ILog log)
		{
			m_contractExportManager = contractExportManager;
			m_log = log;
		}

		public string Name => Resources.ContractExportView_PageCaption;

		public void Execute()
		{
			var errors = new List<Exception>();
			foreach (ContractExportDefinition definition in m_contractExportManager.LoadContractExportDefinitions())
			{
				try
				{
					m_contractExportManager.Export(definition, false);
				}
				catch (Exception exception)
				{
					m_log.Error(m => m("Contract export '{0}' failed.", definition.Name), exception);
					errors.Add(exception);
				}
			}
			if (errors.Count > 0)
			{
				throw new AggregateException(errors);
			}
		}
	}
}
