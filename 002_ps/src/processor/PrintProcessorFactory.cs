using System.Collections;
using cn.norvenex.ps.processor.impl; 
using cn.norvenex.ps.xml;

namespace cn.norvenex.ps.processor {
	/// <summary>
	/// 打印处理器工厂
	/// </summary>
	public class PrintProcessorFactory {

		/// <summary>
		/// A single factory and one processor per identifier are shared. Each lookup replaces the
		/// content of the shared processor.
		/// </summary>
		private static PrintProcessorFactory factory = null;
		private Hashtable processors = new Hashtable();

		private PrintProcessorFactory() {}

		public static PrintProcessorFactory getInstance() {
			if (factory == null) {
				factory = new PrintProcessorFactory();
				//注册处理器
				factory.registerProcessors();
			}

			return factory;
		}

		/// <summary>
		/// Answers null for a type code with no registered processor. The job is then counted as
		/// failed.
		/// </summary>
		public IPrintProcessor getPrintProcessor(string identifier,string xmlText) {
			IPrintProcessor pp = (IPrintProcessor)processors[identifier];
			if (pp != null) {
				pp.setContent(new Content(xmlText));
			}
			return pp;
		}

		/// <summary>
		/// 注册打印处理者
		/// </summary>
		private void registerProcessors() {
			// Hashtable.Add throws on a duplicate key, so every processor needs its own
			// identifier.
			IPrintProcessor pp1 = new OIGenlPrintProcessor();
			processors.Add(pp1.getIdentifier(),pp1);

			IPrintProcessor pp2 = new O54GenlPrintProcessor();
			processors.Add(pp2.getIdentifier(),pp2);

			IPrintProcessor pp3 = new OutItemSheetPrintProcessor();
			processors.Add(pp3.getIdentifier(), pp3);

			IPrintProcessor pp4 = new PrepayOIGenlPrintProcessor();
			processors.Add(pp4.getIdentifier(), pp4);

			IPrintProcessor pp5 = new PrepayO54GenlPrintProcessor();
			processors.Add(pp5.getIdentifier(), pp5);

			IPrintProcessor pp6 = new PrepayOutItemSheetPrintProcessor();
			processors.Add(pp6.getIdentifier(), pp6);
			
			IPrintProcessor pp7 = new H54PlacePrintProcessor();
			processors.Add(pp7.getIdentifier(), pp7);            

            IPrintProcessor pp8 = new H74PlacePrintProcessor();
            processors.Add(pp8.getIdentifier(), pp8);            
		}

	}
}
