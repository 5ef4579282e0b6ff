/*
 * Maps print type codes to processor objects. A lazily built singleton registers one instance of
 * each processor, keyed by its getIdentifier value. getPrintProcessor looks one up and loads it
 * with freshly parsed Content. Because the instances are shared across calls, every lookup
 * replaces that processor's content for anyone still holding it.
 */
using System;
using System.Collections;
using cn.norvenex.ps.processor.impl;
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor
{
	/// <summary>
	/// Get Print Processor 
	/// </summary>
	public class PrintProcessorFactory
	{
		/// <summary>
		/// Assigned before registerProcessors runs, so if registration throws, later calls still
		/// return this partly filled instance.
		/// </summary>
		private static PrintProcessorFactory factory = null;
		// key为identifier，value为processor
		private Hashtable processors = new Hashtable();

		// singleton 
		private PrintProcessorFactory()
		{
		}

		/// <summary>
		/// The first call builds and registers the processors; every later call returns the same
		/// object.
		/// </summary>
		public static PrintProcessorFactory getInstance()
		{
			if(factory == null)
			{
				factory = new PrintProcessorFactory();
				factory.registerProcessors();
			}
			return factory;
		}

		/// <summary>
		/// An unknown identifier returns null and parses nothing, while a null identifier makes the
		/// Hashtable indexer throw ArgumentNullException. Matching is exact and case-sensitive:
		/// "I74C" matches but "i74c" does not.
		/// </summary>
		public IPrintProcessor getPrintProcessor(String identifier, String xmlText)
		{
			IPrintProcessor printProcessor = (IPrintProcessor)processors[identifier];
			if(printProcessor != null)
			{
				// Content parses xmlText here, so parse errors and the plain-text message box
				// happen during lookup, before any page is printed.
				printProcessor.setContent(new Content(xmlText));
			}
			return printProcessor;
		}

		/// <summary>
		/// Identifiers must be unique, because Hashtable.Add throws ArgumentException on a
		/// duplicate key and stops registration at that point.
		/// </summary>
		private void registerProcessors()
		{
			IPrintProcessor bonusPrintProcessor =  new BonusPrintProcessor();
			processors.Add(bonusPrintProcessor.getIdentifier(), bonusPrintProcessor);
            IPrintProcessor I74PlacePrintProcessor = new I74PlacePrintProcessor();
            processors.Add(I74PlacePrintProcessor.getIdentifier(), I74PlacePrintProcessor);
            IPrintProcessor I74CPlacePrintProcessor = new I74CPlacePrintProcessor();
            processors.Add(I74CPlacePrintProcessor.getIdentifier(), I74CPlacePrintProcessor);
            IPrintProcessor I54PlacePrintProcessor = new I54PlacePrintProcessor();
            processors.Add(I54PlacePrintProcessor.getIdentifier(), I54PlacePrintProcessor);
            IPrintProcessor I54QPlacePrintProcessor = new I54QPlacePrintProcessor();
            processors.Add(I54QPlacePrintProcessor.getIdentifier(), I54QPlacePrintProcessor);
            IPrintProcessor BS120PlaceCyPrintProcessor = new BS120PlaceCyPrintProcessor();
            processors.Add(BS120PlaceCyPrintProcessor.getIdentifier(), BS120PlaceCyPrintProcessor);
            IPrintProcessor BSCUSTPrintProcessor = new BSCUSTPrintProcessor();
            processors.Add(BSCUSTPrintProcessor.getIdentifier(), BSCUSTPrintProcessor);
            IPrintProcessor BSP8CUSCPrintProcessor = new BSP8CUSCPrintProcessor();
            processors.Add(BSP8CUSCPrintProcessor.getIdentifier(), BSP8CUSCPrintProcessor);
            IPrintProcessor BSCUSCPrintProcessor = new BSCUSCPrintProcessor();
            processors.Add(BSCUSCPrintProcessor.getIdentifier(), BSCUSCPrintProcessor);
            IPrintProcessor BSP8PrintProcessor = new BSP8PrintProcessor();
            processors.Add(BSP8PrintProcessor.getIdentifier(), BSP8PrintProcessor);
            IPrintProcessor BSP8UNITCUSTPrintProcessor = new BSP8UNITCUSTPrintProcessor();
            processors.Add(BSP8UNITCUSTPrintProcessor.getIdentifier(), BSP8UNITCUSTPrintProcessor);
            IPrintProcessor BSP54PlacePrintProcessor = new BSP54PlacePrintProcessor();
            processors.Add(BSP54PlacePrintProcessor.getIdentifier(), BSP54PlacePrintProcessor);
			IPrintProcessor bsP8NoWrap = new BSP8NoWrapLongerPrintProcessor();
			processors.Add(bsP8NoWrap.getIdentifier(),bsP8NoWrap);
            IPrintProcessor BSP54NoWrapPrintProcessor = new BSP54NoWrapPrintProcessor();
            processors.Add(BSP54NoWrapPrintProcessor.getIdentifier(), BSP54NoWrapPrintProcessor);
            IPrintProcessor BSQQ54PrintProcessor = new BSQQ54PrintProcessor();
            processors.Add(BSQQ54PrintProcessor.getIdentifier(), BSQQ54PrintProcessor);
            IPrintProcessor BSPrepayP8PrintProcessor = new BSPrepayP8PrintProcessor();
            processors.Add(BSPrepayP8PrintProcessor.getIdentifier(), BSPrepayP8PrintProcessor);
            IPrintProcessor CardPrintProcessor = new CardPrintProcessor();
            processors.Add(CardPrintProcessor.getIdentifier(), CardPrintProcessor);
            
        }
	}
}
