<div id="header">${sitename}</div>
